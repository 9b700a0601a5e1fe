using System;
using System.Collections.Specialized;
using System.Web.UI.WebControls;

namespace Qframework.Web.UI
{
    /// <summary>
    /// A drop-down list whose options the page loads on the client: the posted value is not among
    /// the server's items, so it is kept as DynamicValue and DynamicValueLoaded is raised.
    /// </summary>
    public class DynamicDropDownList : DropDownList
    {
        public event EventHandler DynamicValueLoaded;

        public string DynamicValue { get; private set; }

        protected override bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            var posted = postCollection[postDataKey];
            if (posted != null && Items.FindByValue(posted) == null)
            {
                Items.Add(new ListItem(posted, posted));
            }

            var changed = base.LoadPostData(postDataKey, postCollection);
            DynamicValue = posted;
            DynamicValueLoaded?.Invoke(this, EventArgs.Empty);
            return changed;
        }
    }
}
