using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A datum of a template: its name, description, domain, the .NET type of its values, and the
    /// group and line it stands in.
    /// </summary>
    public class TemplateDataModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DomainName { get; set; }
        public string DataType { get; set; }
        public string Group { get; set; }
        public string Line { get; set; }
        public bool IsMultivalued { get; set; }
    }
}
