using System.Globalization;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Welsato.Common.Forms
{
    public partial class FrmDossierPathElement
    {
        /// <summary>
        /// An alert's row: its name, its timeout and its subject.
        /// </summary>
        private sealed partial class AlertListItem
        {
            /// <summary>
            /// Each set rebuilds the row's columns, so the value must not be null.
            /// </summary>
            public ProcedureAlertMessage ProcedureAlert
            {
                get { return procedureAlert; }
                set
                {
                    procedureAlert = value;
                    UpdateSubItems();
                }
            }

            private void UpdateSubItems()
            {
                Text = procedureAlert.Name;
                // All subitems except the first are removed; the first is the item's own text.
                // This stops repeated sets from appending duplicate columns.
                while (SubItems.Count > 1)
                    SubItems.RemoveAt(1);
                SubItems.Add(procedureAlert.Timeout.ToString(CultureInfo.CurrentCulture));
                SubItems.Add(procedureAlert.Subject);
            }
        }
    }
}
