using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A class integrations can be made of (the catalog template_integration_class).
    /// </summary>
    public class TemplateIntegrationClass
    {
        public Guid Id { get; set; }

        public string FriendlyName { get; set; }

        public string AssemblyName { get; set; }

        public string DesignTypeName { get; set; }
    }
}
