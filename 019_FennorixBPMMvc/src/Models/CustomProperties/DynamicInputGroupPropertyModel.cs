using System.Collections.Generic;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A group of inputs whose properties are made at run time (a connection parameter's form, an
    /// integration's parameter mappings).
    /// </summary>
    public class DynamicInputGroupPropertyModel : PropertyModel
    {
        public List<PropertyModel> Properties { get; set; } = new List<PropertyModel>();

        public bool IsReadOnly { get; set; }

        public virtual void SetReadOnly()
        {
            IsReadOnly = true;
            foreach (var property in Properties)
            {
                property.Scope = Qframework.Common.ItemScope.View;
            }
        }
    }
}
