using System;
using System.Windows.Forms;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// Keeps a form's accept button enabled only while every required field holds some text.
    /// </summary>
    public class RequiredFieldsManager
    {
        private readonly Button acceptButton;
        private readonly Control[] requiredControls;

        public RequiredFieldsManager(Button acceptButton, Control[] requiredControls)
        {
            this.acceptButton = acceptButton;
            this.requiredControls = requiredControls;
            foreach (Control control in requiredControls)
                control.TextChanged += (sender, e) => ValidateControls();
            ValidateControls();
        }

        /// <summary>
        /// The form is given so that its accept button is the one managed.
        /// </summary>
        public RequiredFieldsManager(Form form, Button acceptButton, Control[] requiredControls)
            : this(acceptButton, requiredControls)
        {
            form.AcceptButton = acceptButton;
        }

        public void ValidateControls()
        {
            acceptButton.Enabled = Array.TrueForAll(requiredControls, control => control.Text.Trim().Length > 0);
        }
    }
}
