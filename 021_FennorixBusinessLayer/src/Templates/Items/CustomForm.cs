using System;
using System.Collections.Generic;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A custom form a package declares, made in the form designer.
    /// </summary>
    public class CustomForm
    {
        public CustomForm()
        {
        }

        public CustomForm(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public FromDesignerConfiguration FromDesignerConfiguration { get; set; }

        public Guid ContainerId { get; set; }

        public List<CustomFormType> CustomFormTypes { get; set; } = new List<CustomFormType>();

        public CustomForm Copy(GuidCopyManager copyManager)
        {
            // MemberwiseClone is shallow. The copy shares CustomFormTypes and
            // FromDesignerConfiguration with the original.
            var copy = (CustomForm)MemberwiseClone();
            // The copy itself goes to the manager along with the original id.
            copy.Id = copyManager.GetCopiedId(Id, copy);
            return copy;
        }
    }
}
