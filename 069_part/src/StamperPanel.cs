/*
 * Builds a dockable panel holding one Stamper control at 0.2 zoom, with localized layout, a help
 * keyword and an icon, all set up in InitializeComponent. GetStamper exposes that control to
 * callers, and closing the panel hides it instead of disposing it.
 */
using System.Windows.Forms;

using Qframework.Windows.Docking;
using Fennorix.Windows.Controls.GraphDesign.UI;


/// <summary>
/// Collected Task list.
/// </summary>
internal sealed class StamperPanel : Qframework.Windows.Docking.DockContent
{
    private System.ComponentModel.IContainer components;
    private Fennorix.Windows.Controls.GraphDesign.UI.Stamper stamperActualInstanceTasks;
    private Qframework.Common.Forms.FormHelpProvider helpProv;

    public StamperPanel()
    {
        // Creates the Stamper control that GetStamper returns.
        InitializeComponent();
    }


    public Stamper GetStamper()
    {
        // Returns the panel's own instance, not a copy.
        return this.stamperActualInstanceTasks;
    }
    /// <summary>
    /// This function is used to distributes the clean up of resources to suit our needs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        // Runs after the contained components are released, so the base class cleans up last.
        base.Dispose(disposing);
    }

    #region GENERATED CODE
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StamperPanel));
        this.stamperActualInstanceTasks = new Fennorix.Windows.Controls.GraphDesign.UI.Stamper();
        this.helpProv = new Qframework.Common.Forms.FormHelpProvider();
        this.SuspendLayout();
        // 
        // stamperActualInstanceTasks
        // 
        resources.ApplyResources(this.stamperActualInstanceTasks, "stamperActualInstanceTasks");
        this.helpProv.SetHelpKeyword(this.stamperActualInstanceTasks, "CollectedTasksList_Form/CollectedTasksList_Instances_Task_List_stamperActualInst" +
                "anceTasks");
        this.stamperActualInstanceTasks.Name = "stamperActualInstanceTasks";
        this.stamperActualInstanceTasks.Zoom = 0.2F;
        // 
        // CollectedTasksList
        // 
        resources.ApplyResources(this, "$this");
        this.Controls.Add(this.stamperActualInstanceTasks);
        this.HideOnClose = true;
        this.Image = (System.Drawing.Image)LocalizedStrings.GetImage39();
        this.Name = "CollectedTasksList";
        this.ResumeLayout(false);

    }

    #endregion
}
