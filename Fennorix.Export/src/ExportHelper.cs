using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.Export.Messages.Templates;
using Qframework.Common;

namespace Fennorix.Export
{
    /// <summary>
    /// Turns a package of the back end (a PackageRequestResponse tree) into its export message and
    /// back.
    /// </summary>
    public static class ExportHelper
    {
        public static PackageMessage Transform(PackageRequestResponse package)
        {
            var message = new PackageMessage
            {
                Id = package.PackageId,
                Name = package.Name,
                Description = package.Description,
                PackageType = package is TemplateVersionRequestResponse ? "Version" : package is TemplateRequestResponse ? "Template" : "Container",
                Data = ToXml(package.TemplateData),
                Roles = ToXml(package.TemplateRoles),
                DataDomains = ToXml(package.DataDomains),
                CustomForms = ToXml(package.CustomForms),
                Parameters = ToXml(package.TemplateParameters),
            };
            var template = package as TemplateRequestResponse;
            if (template != null)
            {
                message.ProductionVersionId = template.ProductionVersionId;
                message.NotifyErrorFlows = template.NotifyErrorFlows;
                message.IsBpmn = template.IsBpmn;
                message.Stages = ToXml(template.Stages);
            }
            var version = package as TemplateVersionRequestResponse;
            if (version != null)
            {
                message.Stages = null;
                message.IsDraft = version.IsDraft;
                message.AllowStartAsGuest = version.AllowStartAsGuest;
                message.Graph = ToXml(new UpdateGraphRequest
                {
                    Steps = version.Steps,
                    Connections = version.Connections,
                    GraphicConfigurationXml = version.GraphicConfigurationXml,
                    GraphXml = version.GraphicXml == null ? null : version.GraphicXml.OuterXml,
                });
            }
            if (package.SubItems != null)
                message.Packages = package.SubItems.Select(Transform).ToArray();
            return message;
        }

        public static PackageRequestResponse Transform(PackageMessage message)
        {
            PackageRequestResponse package;
            switch (message.PackageType)
            {
                case "Version":
                    var graph = FromXml<UpdateGraphRequest>(message.Graph) ?? new UpdateGraphRequest();
                    package = new TemplateVersionRequestResponse
                    {
                        IsDraft = message.IsDraft,
                        AllowStartAsGuest = message.AllowStartAsGuest,
                        IsBpmn = message.IsBpmn,
                        Steps = graph.Steps,
                        Connections = graph.Connections,
                        GraphicConfigurationXml = graph.GraphicConfigurationXml,
                    };
                    if (!string.IsNullOrEmpty(graph.GraphXml))
                    {
                        ((TemplateVersionRequestResponse)package).GraphicXml = new System.Xml.XmlDocument();
                        ((TemplateVersionRequestResponse)package).GraphicXml.LoadXml(graph.GraphXml);
                    }
                    break;
                case "Template":
                    package = new TemplateRequestResponse
                    {
                        ProductionVersionId = message.ProductionVersionId,
                        NotifyErrorFlows = message.NotifyErrorFlows,
                        IsBpmn = message.IsBpmn,
                        Stages = FromXml<List<TemplateStageMessage>>(message.Stages) ?? new List<TemplateStageMessage>(),
                    };
                    break;
                default:
                    package = new PackageRequestResponse();
                    break;
            }
            package.PackageId = message.Id;
            package.Name = message.Name;
            package.Description = message.Description;
            package.TemplateData = FromXml<TemplateDataMessage>(message.Data);
            package.TemplateRoles = FromXml<TemplateRoleMessage>(message.Roles);
            package.DataDomains = FromXml<DataDomainMessage>(message.DataDomains);
            package.CustomForms = FromXml<CustomFormMessage>(message.CustomForms);
            package.TemplateParameters = FromXml<List<TemplateParameterMessage>>(message.Parameters);
            package.SubItems = (message.Packages ?? new PackageMessage[0]).Select(Transform).ToList();
            foreach (var item in package.SubItems)
                item.ContainerId = package.PackageId;
            return package;
        }

        private static string ToXml(object value)
        {
            return SerializationUtility.ObjectToXmlString(value);
        }

        private static T FromXml<T>(string xml) where T : class
        {
            return string.IsNullOrEmpty(xml) ? null : SerializationUtility.XmlToObject<T>(xml);
        }
    }
}
