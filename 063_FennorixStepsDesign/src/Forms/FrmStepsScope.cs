using System;
using System.Linq;
using System.Windows.Forms;
using Fennorix.Steps.Configuration;
using Fennorix.Windows.Controls.GraphDesign;
using Fennorix.Windows.Controls.GraphDesign.UI;

namespace Fennorix.Steps.Design.Forms
{
    /// <summary>
    /// The scope of the graph's steps: each user step's configuration in a property grid, picked from a list. The
    /// steps whose configuration was edited are the changed shapes.
    /// </summary>
    public class FrmStepsScope : Form
    {
        private readonly ListBox _steps = new ListBox();
        private readonly PropertyGrid _scope = new PropertyGrid();

        public FrmStepsScope(GraphControl graphControl)
        {
            // Only steps with a UserStepConfigBase configuration are listed; a step without a name
            // shows its shape name.
            foreach (StepDesignBase step in graphControl.Abstract.Shapes.OfType<StepDesignBase>().Where(s => s.Configuration is UserStepConfigBase))
            {
                _steps.Items.Add(new Qframework.Common.Forms.ListBoxItem(step.Name ?? step.ShapeName, step));
            }

            _steps.Dock = DockStyle.Left;
            _steps.Width = 160;
            // The grid edits the step's configuration itself, not a copy, so changes apply at once
            // and closing the form keeps them.
            _steps.SelectedIndexChanged += (s, e) => _scope.SelectedObject = ((StepDesignBase)((Qframework.Common.Forms.ListBoxItem)_steps.SelectedItem).Value).Configuration;
            _scope.Dock = DockStyle.Fill;
            _scope.PropertyValueChanged += (s, e) =>
            {
                var step = (StepDesignBase)((Qframework.Common.Forms.ListBoxItem)_steps.SelectedItem).Value;
                // Each step is recorded once, however many of its properties change.
                if (!ChangedShapes.Contains(step)) ChangedShapes.Add(step);
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { _scope, _steps, ok });
            AcceptButton = ok;
            Text = Properties.Resources.MenuScope;
            ClientSize = new System.Drawing.Size(560, 380);
            StartPosition = FormStartPosition.CenterParent;
        }

        public ShapeCollection ChangedShapes { get; } = new ShapeCollection();
    }
}
