/*
 * A list control whose inner list is a DynamicDropDownList; when that list reports a dynamically
 * loaded value, the combo box takes it as its own value and writes it back to any bound data.
 */
using System;
using System.Data.SqlTypes;
using Qframework.BusinessLayer;
using Qframework.Web;
using Qframework.Web.UI;
using Qframework.Common.Services;
using Qframework.BusinessLayer.Messages;
using Qframework.Web.Data;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Qframework.Web.Controls
{
    public class QComboBox : QListBase
    {
        protected override bool HasDynamicItems
        {
            get { return true; }
        }

        protected override System.Web.UI.WebControls.ListControl GetListControl()
        {
            DynamicDropDownList list = new DynamicDropDownList {ID = "list"};
            list.DynamicValueLoaded += new EventHandler(list_DynamicValueLoaded);
            return list;
        }

        void list_DynamicValueLoaded(object sender, EventArgs e)
        {
            // The cast relies on GetListControl having built the list as a DynamicDropDownList.
            this.InitializeValue((this.ListControl as DynamicDropDownList).DynamicValue);
            // With no Data bound, the value stays only on the control.
            if (Data != null) Data.SetValueAt(Instance, GetValue());
        }
    }
}
