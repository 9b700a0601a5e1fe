using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// An integration a package declares: a call to an outside system its steps make.
    /// </summary>
    public class TemplateIntegration : PackageItem
    {
        public System.Collections.Generic.List<TemplateIntegrationParameter> Parameters { get; set; } = new System.Collections.Generic.List<TemplateIntegrationParameter>();

        public string ProductionOperationName { get; set; }

        public System.Collections.Generic.List<TemplateIntegrationOperation> OperationVersions { get; set; } = new System.Collections.Generic.List<TemplateIntegrationOperation>();
    }
}
