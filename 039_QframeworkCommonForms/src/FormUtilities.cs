using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Qframework.Common.DataUtilities;

namespace Qframework.Common.Forms
{
    public static class FormUtilities
    {
        /// <summary>
        /// Lists every value of the type of enumValue, which only chooses the type; duplicates in
        /// ignoredItems are harmless.
        /// </summary>
        public static IEnumerable<ListViewItem> EnumToListItemWithEvents(IEnumerable<Enum> ignoredItems, Enum enumValue, GlobalizationHelper ghelper)
        {
            var ignored = new HashSet<Enum>(ignoredItems);
            // Values with the same underlying number appear once per declared name.
            foreach (Enum val in Enum.GetValues(enumValue.GetType()))
            {
                if (ignored.Contains(val))
                {
                    continue;
                }
                yield return new ListViewItemWithEvents<Enum>(GlobalizationHelper.GetFriendlyName(val, ghelper), val);
            }
        }

        /// <summary>
        /// Fits each column to the wider of its header and its texts.
        /// </summary>
        public static void AdjustColumnWidths(ListView listView)
        {
            listView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.HeaderSize);
        }

        /// <summary>
        /// Leaves a form open to look only: texts become read-only and the other input controls,
        /// the cancel button aside, are disabled; containers and lists stay usable.
        /// </summary>
        public static void MakeFormReadOnly(Form form)
        {
            MakeControlsReadOnly(form.Controls, form.CancelButton as Control);
        }

        private static void MakeControlsReadOnly(Control.ControlCollection controls, Control cancelButton)
        {
            foreach (Control control in controls)
            {
                if (control is TextBoxBase textBox)
                    textBox.ReadOnly = true;
                else if (control is ButtonBase || control is ComboBox || control is ListBox || control is UpDownBase || control is DateTimePicker)
                    control.Enabled = control == cancelButton;
                else
                    MakeControlsReadOnly(control.Controls, cancelButton);
            }
        }
    }
}
