using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Qframework.Common;

namespace Fennorix.Export
{
    /// <summary>
    /// Turns a package of the back end (a PackageRequestResponse tree) into its export message and
    /// back.
    /// </summary>
    public static partial class ExportHelper
    {
        /// <summary>
        /// A version is tested before a template, so it gets PackageType.Version even where it also
        /// matches TemplateRequestResponse.
        /// </summary>
        public static PackageMessage Transform(PackageRequestResponse package)
        {
            var message = new PackageMessage
            {
                Id = package.PackageId,
                Name = package.Name,
                Description = package.Description,
                PackageType = package is TemplateVersionRequestResponse ? PackageType.Version : package is TemplateRequestResponse ? PackageType.Template : PackageType.Container,
                Data = ListOf(package.TemplateData),
                Roles = ListOf(package.TemplateRoles),
                Domains = ListOf(package.DataDomains),
                CustomForms = ListOf(package.CustomForms),
                TemplateParameters = package.TemplateParameters,
            };
            // Each back-end item set becomes a list of zero or one, and the reverse Transform
            // takes only its first entry.
            var template = package as TemplateRequestResponse;
            if (template != null)
            {
                message.ProductionVersionId = template.ProductionVersionId;
                message.NotifyErrorFlows = template.NotifyErrorFlows;
                message.IsBpmn = template.IsBpmn;
                message.Stages = template.Stages;
            }
            var version = package as TemplateVersionRequestResponse;
            if (version != null)
            {
                // Versions export no stages. This clears any value the template block above may
                // have set.
                message.Stages = null;
                message.IsDraft = version.IsDraft;
                message.AllowStartAsGuest = version.AllowStartAsGuest;
                // version.Steps and version.Connections must not be null. XML documents become
                // OuterXml strings, with null kept as null. A null parent step becomes Guid.Empty,
                // and the reverse Transform maps Guid.Empty back to null, so an actual empty
                // parent id does not survive the round trip.
                message.Graph = new GraphMessage
                {
                    Steps = version.Steps.Select(step => new Messages.Templates.TemplateStepMessage
                    {
                        Id = step.Id,
                        Name = step.Name,
                        Description = step.Description,
                        TemplateStepClassId = step.TemplateStepClassId,
                        ParentTemplateStepId = step.ParentTemplateStepId ?? Guid.Empty,
                        ConfigurationXml = step.ConfigurationXml?.OuterXml,
                        GraphicConfigurationXml = step.GraphicConfigurationXml?.OuterXml,
                        ResponsesXml = step.ResponsesXml?.OuterXml,
                        Scope = step.Scope,
                        CustomFormId = step.CustomFormId,
                        StageId = step.StageId,
                        ReferencedWorkletId = step.ReferencedWorkletId,
                        SendsNotifications = step.SendsNotifications,
                        AddresseeRoles = step.AddresseeRoles,
                    }).ToList(),
                    Connections = version.Connections.Select(connection => new Messages.Templates.TemplateStepConnectionMessage
                    {
                        Id = connection.Id,
                        Name = connection.Name,
                        Description = connection.Description,
                        FromTemplateStepId = connection.FromTemplateStepId,
                        FromTemplateStepConnectorId = connection.FromTemplateStepConnectorId,
                        ToTemplateStepId = connection.ToTemplateStepId,
                        ToTemplateStepConnectorId = connection.ToTemplateStepConnectorId,
                        IsDefault = connection.IsDefault,
                        IsError = connection.IsError,
                        IsAssociation = connection.IsAssociation,
                        GraphicConfigurationXml = connection.GraphicConfigurationXml?.OuterXml,
                    }).ToList(),
                };
            }
            // With null SubItems, SubPackages is left unset. Sub-packages are converted
            // recursively, one level per nesting level.
            if (package.SubItems != null)
                message.SubPackages = package.SubItems.Select(Transform).ToList();
            return message;
        }

        /// <summary>
        /// Builds the subtype named by PackageType. Container and any other value give a plain
        /// PackageRequestResponse.
        /// </summary>
        public static PackageRequestResponse Transform(PackageMessage message)
        {
            PackageRequestResponse package;
            switch (message.PackageType)
            {
                case PackageType.Version:
                    var graph = message.Graph ?? new GraphMessage();
                    package = new TemplateVersionRequestResponse
                    {
                        IsDraft = message.IsDraft,
                        AllowStartAsGuest = message.AllowStartAsGuest,
                        IsBpmn = message.IsBpmn,
                        Steps = graph.Steps.Select(step => new BusinessLayer.Messages.Templates.TemplateStepMessage
                        {
                            Id = step.Id,
                            Name = step.Name,
                            Description = step.Description,
                            TemplateStepClassId = step.TemplateStepClassId,
                            ParentTemplateStepId = step.ParentTemplateStepId == Guid.Empty ? (Guid?)null : step.ParentTemplateStepId,
                            ConfigurationXml = SerializationUtility.ToDocument(step.ConfigurationXml),
                            GraphicConfigurationXml = SerializationUtility.ToDocument(step.GraphicConfigurationXml),
                            ResponsesXml = SerializationUtility.ToDocument(step.ResponsesXml),
                            Scope = step.Scope,
                            CustomFormId = step.CustomFormId,
                            StageId = step.StageId,
                            ReferencedWorkletId = step.ReferencedWorkletId,
                            SendsNotifications = step.SendsNotifications,
                            AddresseeRoles = step.AddresseeRoles ?? new List<Guid>(),
                        }).ToList(),
                        Connections = graph.Connections.Select(connection => new BusinessLayer.Messages.Templates.Actions.TemplateStepConnectionMessage
                        {
                            Id = connection.Id,
                            Name = connection.Name,
                            Description = connection.Description,
                            FromTemplateStepId = connection.FromTemplateStepId,
                            FromTemplateStepConnectorId = connection.FromTemplateStepConnectorId,
                            ToTemplateStepId = connection.ToTemplateStepId,
                            ToTemplateStepConnectorId = connection.ToTemplateStepConnectorId,
                            IsDefault = connection.IsDefault,
                            IsError = connection.IsError,
                            IsAssociation = connection.IsAssociation,
                            GraphicConfigurationXml = SerializationUtility.ToDocument(connection.GraphicConfigurationXml),
                        }).ToList(),
                    };
                    break;
                case PackageType.Template:
                    package = new TemplateRequestResponse
                    {
                        ProductionVersionId = message.ProductionVersionId,
                        NotifyErrorFlows = message.NotifyErrorFlows,
                        IsBpmn = message.IsBpmn,
                        Stages = message.Stages ?? new List<TemplateStageMessage>(),
                    };
                    break;
                default:
                    package = new PackageRequestResponse();
                    break;
            }
            package.PackageId = message.Id;
            package.Name = message.Name;
            package.Description = message.Description;
            package.TemplateData = message.Data?.FirstOrDefault();
            package.TemplateRoles = message.Roles?.FirstOrDefault();
            package.DataDomains = message.Domains?.FirstOrDefault();
            package.CustomForms = message.CustomForms?.FirstOrDefault();
            package.TemplateParameters = message.TemplateParameters;
            package.SubItems = (message.SubPackages ?? new List<PackageMessage>()).Select(Transform).ToList();
            // Only the first entry of each item-set list is kept, and a null or empty list gives
            // null. Each child gets this package as its container; deeper levels were linked by
            // the recursive call.
            foreach (var item in package.SubItems)
                item.ContainerId = package.PackageId;
            return package;
        }

        /// <summary>
        /// An item set of the back end (a data set that holds all the items of one kind) as the
        /// export's list.
        /// </summary>
        private static List<T> ListOf<T>(T items) where T : class
        {
            // null gives an empty list; anything else gives a list of that one item.
            return items == null ? new List<T>() : new List<T> { items };
        }

    }
}
