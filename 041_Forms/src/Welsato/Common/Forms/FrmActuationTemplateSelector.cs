using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Qframework.Common.Forms;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Welsato.Common.Forms
{
    /// <summary>
    /// Lets the user pick actuation templates among those given; read SelectedActuationTemplates
    /// after ShowDialog returns OK.
    /// </summary>
    public class FrmActuationTemplateSelector : Form
    {
        /// <summary>
        /// MultiExtended lets the user select ranges with Shift and add items with Ctrl.
        /// </summary>
        private readonly ListBox listBoxTemplates = new ListBox { Location = new Point(12, 12), Size = new Size(300, 260), SelectionMode = SelectionMode.MultiExtended };
        private readonly Button buttonAccept = new Button { Location = new Point(156, 282), Size = new Size(75, 23), Text = "OK", DialogResult = DialogResult.OK };
        private readonly Button buttonCancel = new Button { Location = new Point(237, 282), Size = new Size(75, 23), Text = "Cancel", DialogResult = DialogResult.Cancel };

        public FrmActuationTemplateSelector(List<ActuationTemplateMessage> actuationTemplates)
        {
            ClientSize = new Size(324, 317);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // Enter accepts and Esc cancels. Each button's DialogResult closes the form.
            AcceptButton = buttonAccept;
            CancelButton = buttonCancel;
            Controls.AddRange(new Control[] { listBoxTemplates, buttonAccept, buttonCancel });
            // The list must not be null. Templates are shown by Name, in order.
            foreach (ActuationTemplateMessage template in actuationTemplates.OrderBy(t => t.Name))
                listBoxTemplates.Items.Add(new ListBoxItem<ActuationTemplateMessage>(template.Name, template));
        }

        /// <summary>
        /// A fresh list is taken on every read, and it is empty when nothing is selected.
        /// </summary>
        public IEnumerable<ActuationTemplateMessage> SelectedActuationTemplates =>
            listBoxTemplates.SelectedItems.Cast<ListBoxItem<ActuationTemplateMessage>>().Select(item => item.Value).ToList();
    }
}
