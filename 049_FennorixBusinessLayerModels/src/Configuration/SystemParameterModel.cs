using Qframework.Common;

namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// A system parameter as the system admin site lists and edits it: its value, its default and
    /// whether the default is in effect.
    /// </summary>
    public class SystemParameterModel
    {
        public string Name { get; set; }
        public string Section { get; set; }
        public SystemParameterDataType DataType { get; set; }
        public string ParameterValue { get; set; }
        public string DefaultValue { get; set; }
        public bool UseDefaultValue { get; set; }
        public bool IsCustom { get; set; }
        public bool IsEditable { get; set; }
        public bool IsFromFile { get; set; }
        public string Configuration { get; set; }
    }
}
