/*
 * Represents a list item that saves all worklets through the parent ItemsEditorForm's store after
 * any property edit, then rebuilds its displayed columns.
 */
using System.Windows.Forms;
using Qframework.Common.Forms.PropertyGridUtilities;

public sealed class WorkletListViewItem : ConfigurableListItem
{
    protected override void OnPropertyValueChanged(object sender, Qframework.Common.Forms.PropertyGridUtilities.PropertySpecEventArgs e)
    {
        base.OnPropertyValueChanged(sender, e);
        ((ItemsEditorForm)ListView.Parent).GetWorkletStore().SaveWorklets();
        UpdateSubitems();
    }
    
    private void UpdateSubitems()
    {
        // Clearing first means repeated edits replace the name and description columns rather than
        // appending more of them.
        this.SubItems.Clear();
        this.SubItems.Add(GetControlItem().Name);
        this.SubItems.Add(GetControlItem().Description);
    }
}
