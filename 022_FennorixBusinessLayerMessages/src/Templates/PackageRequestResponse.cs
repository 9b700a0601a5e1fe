using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A package with its content: its template data, roles, data domains, custom forms and parameters, and the packages under it;
    /// the designer's working copy carries its bots and integrations too.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TemplateRequestResponse))]
    [XmlInclude(typeof(TemplateVersionRequestResponse))]
    [XmlInclude(typeof(TemplateVersionTempRequestResponse))]
    public class PackageRequestResponse : SimplePackageRequestResponse
    {
        public PackageRequestResponse()
        {
        }

        public PackageRequestResponse(Guid packageId) : base(packageId)
        {
        }

        public TemplateDataMessage TemplateData { get; set; }

        public CustomFormMessage CustomForms { get; set; }

        public TemplateRoleMessage TemplateRoles { get; set; }

        public DataDomainMessage DataDomains { get; set; }

        public List<TemplateParameterMessage> TemplateParameters { get; set; }

        public List<BotMessage> Bots { get; set; }

        public IntegrationMessage Integrations { get; set; }

        public List<PackageRequestResponse> SubItems { get; set; }
    }
}
