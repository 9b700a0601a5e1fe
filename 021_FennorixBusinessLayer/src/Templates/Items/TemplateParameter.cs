using System;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A parameter a package declares: a text, a password or the settings of a connection.
    /// </summary>
    public class TemplateParameter
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public TemplateParameterType ParameterType { get; set; }

        public string Value { get; set; }

        public TemplateParameter Copy(GuidCopyManager copyManager)
        {
            var copy = (TemplateParameter)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            return copy;
        }
    }
}
