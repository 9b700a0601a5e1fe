/*
 * Shows validation errors as a one-column list and lets a double-click jump to the matching shape
 * on a graph. ShowValidationResults adds one row per error string and stores each result's Source
 * in that row's Tag. A double-click reads the Tag back, climbs to the top-level shape, and selects
 * and centers it on Graph. The host must set Graph before double-clicks have any effect, and Clear
 * empties the rows and unsets Graph.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Qframework.Common.Forms;

using Fennorix.Steps.Design;
using Fennorix.Windows.Controls;
using GraphUI = Fennorix.Windows.Controls.GraphDesign.UI;
using GraphDesign = Fennorix.Windows.Controls.GraphDesign;


namespace Fennorix.Windows.Controls
{
    public class ErrorList : UserControl
    {
        GraphUI.GraphControl graph;
        System.ComponentModel.IContainer components;
        ToolStripMenuItem menuItem2;
        ToolStripMenuItem menuItem3;
        private System.Windows.Forms.ListView errorsListView;
        private System.Windows.Forms.ColumnHeader messageChain1;

        public ErrorList()
        {
            InitializeComponent();
        }


         [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GraphUI.GraphControl Graph
        {
            get { return graph; }
            set { graph = value; }
        }

  

        private void ErrorList_Load(object sender, EventArgs e)
        {
            FormUtilities.AdjustColumnWidths(errorsListView);

            ImageList imageList = new ImageList();
            // The lone image sits at index 0, which every row added in ShowValidationResults
            // refers to.
            imageList.Images.Add((Image)Resources.hv());
            errorsListView.SmallImageList = imageList;
        }


        internal void ShowValidationResults(List<ValidationResult> results)
        {
            // BeginUpdate defers repainting until EndUpdate, so clearing and all the adds cause
            // one redraw.
            errorsListView.BeginUpdate();
            errorsListView.Items.Clear();

            foreach (ValidationResult result in results)
            {
                foreach (string error in result.GetErrors())
                {
                    // Tag must hold a Shape or null, because the double-click handler casts it
                    // directly.
                    errorsListView.Items.Add(error, 0).Tag = result.Source;
                }
            }

            errorsListView.EndUpdate();
        }

        public void Clear()
        {
            errorsListView.BeginUpdate();
            errorsListView.Items.Clear();
            errorsListView.EndUpdate();

            // With Graph unset, double-clicks still run but skip selection until a new graph is
            // assigned.
            Graph = null;
        }


        private void errorsListView_DoubleClick(object sender, EventArgs e)
        {
            if (errorsListView.SelectedItems.Count > 0)
            {
                GraphDesign.Shape shape = (GraphDesign.Shape)errorsListView.SelectedItems[0].Tag;
                if (shape != null)
                {
                    shape = GetTopLevelShape(shape);
                    if (Graph != null)
                    {
                        Graph.Deselect();
                        Graph.SelectShape(shape, true);
                        Graph.CenterOnShape(shape);
                    }
                }
            }
        }

        private GraphDesign.Shape GetTopLevelShape(GraphDesign.Shape shape)
        {
            // Climbs parents until a shape has none or is sited on Graph; for a child whose parent
            // has no parent, with neither sited there, the parent is returned.
            while (shape.ParentShape != null && shape.Site != this.Graph)
            {
                shape = (GraphDesign.Shape)shape.ParentShape;
            }

            return shape;
        }
        private void errorsListView_Resize(object sender, EventArgs e)
        {
            FormUtilities.AdjustColumnWidths(errorsListView);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.errorsListView = new System.Windows.Forms.ListView();
            this.messageChain1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // menuItem2
            // 
            this.menuItem2.Name = "menuItem2";
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ErrorList));
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItem3
            // 
            this.menuItem3.Name = "menuItem3";
            resources.ApplyResources(this.menuItem3, "menuItem3");
            // 
            // errorsListView
            // 
            this.errorsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.messageChain1});
            resources.ApplyResources(this.errorsListView, "errorsListView");
            this.errorsListView.FullRowSelect = true;
            this.errorsListView.GridLines = true;
            this.errorsListView.MultiSelect = false;
            this.errorsListView.Name = "errorsListView";
            this.errorsListView.UseCompatibleStateImageBehavior = false;
            this.errorsListView.View = System.Windows.Forms.View.Details;
            this.errorsListView.DoubleClick += new System.EventHandler(this.errorsListView_DoubleClick);
            this.errorsListView.Resize += new System.EventHandler(this.errorsListView_Resize);
            // 
            // messageChain1
            // 
            resources.ApplyResources(this.messageChain1, "messageChain1");
            // 
            // ErrorList
            // 
            this.Controls.Add(this.errorsListView);
            this.Name = "ErrorList";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ErrorList_Load);
            this.ResumeLayout(false);

        }
    }
}
