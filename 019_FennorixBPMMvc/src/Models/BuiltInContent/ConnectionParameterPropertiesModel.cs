using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.BuiltInContent
{
    /// <summary>
    /// The properties of a built-in connection parameter: its type and the values of the type's fields.
    /// </summary>
    [Serializable]
    public class ConnectionParameterPropertiesModel : TemplateParameterPropertiesBaseModel
    {
        public Guid GroupId { get; set; }
        public Guid ConnectionParameterTypeId { get; set; }
        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();
    }
}
