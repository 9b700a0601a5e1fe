namespace Fennorix.BusinessLayer.Configuration
{
    /// <summary>
    /// A system parameter stored for a tenant, or common to all tenants: its value, or its default
    /// value when it is set to use it.
    /// </summary>
    public class SystemParameter
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public string DefaultValue { get; set; }

        public bool UseDefaultValue { get; set; }

        public string Configuration { get; set; }

        public bool IsCommon { get; set; }

        public bool CanUpdate { get; set; }
    }
}
