using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Qframework.Web.Data;

namespace Qframework.Web.UI
{
    /// <summary>
    /// Base of the list controls of the custom forms: it holds the list control a derived class
    /// builds, the data and instance the value belongs to, and the value across post-backs.
    /// Controls without dynamic items show Items; dynamic ones get their items on the client.
    /// </summary>
    public abstract class QListBase : CompositeControl
    {
        private ListControl listControl;

        /// <summary>
        /// The data whose value at Instance this control edits.
        /// </summary>
        public InteractionItemData Data { get; set; }

        public long Instance { get; set; }

        public List<ListItem> Items { get; } = new List<ListItem>();

        public string Value
        {
            get { return ViewState["Value"] as string; }
            set { ViewState["Value"] = value; }
        }

        public ListControl ListControl
        {
            get
            {
                EnsureChildControls();
                return listControl;
            }
        }

        protected virtual bool HasDynamicItems
        {
            get { return false; }
        }

        protected abstract ListControl GetListControl();

        protected override void CreateChildControls()
        {
            Controls.Clear();
            listControl = GetListControl();
            if (!HasDynamicItems)
            {
                listControl.Items.AddRange(Items.ToArray());
            }

            Controls.Add(listControl);
            SelectValue(Value);
        }

        /// <summary>
        /// Takes the value as the control's own, selecting its item.
        /// </summary>
        protected void InitializeValue(string value)
        {
            Value = value;
            SelectValue(value);
        }

        /// <summary>
        /// The selected value, else the value the control was given.
        /// </summary>
        public virtual string GetValue()
        {
            var selected = listControl?.SelectedItem;
            return selected != null ? selected.Value : Value;
        }

        private void SelectValue(string value)
        {
            if (listControl == null || value == null)
            {
                return;
            }

            var item = listControl.Items.FindByValue(value);
            if (item == null && HasDynamicItems)
            {
                item = new ListItem(value, value);
                listControl.Items.Add(item);
            }

            if (item != null)
            {
                listControl.ClearSelection();
                item.Selected = true;
            }
        }
    }
}
