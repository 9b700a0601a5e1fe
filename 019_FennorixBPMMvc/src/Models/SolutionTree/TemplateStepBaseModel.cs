/*
 * Models template steps. The abstract base gathers the fields common to every step: texts, flags,
 * XML configuration and responses, scope, related ids, and lists of actions, addressees, event
 * mappings and validation ids. TemplateStepModel adds the template and version ids. It also
 * exposes itself as an ITemplateItemModel, with the version as container and Step as item kind.
 * Apart from _GraphicConfigurationXml, all properties are plain fields with no checks, so empty
 * Guids and null lists stay as given.
 */
using Fennorix.BPM.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// Abstract, so only derived classes such as TemplateStepModel can be created.
    /// </summary>
    public abstract class TemplateStepBaseModel
    {
        private TemplateCustomFormModel customForm;
        public TemplateCustomFormModel CustomForm { get => customForm; set => customForm = value; }

        private string helpText;
        public string HelpText { get => helpText; set => helpText = value; }

        private bool requiresSignature;
        public bool RequiresSignature { get => requiresSignature; set => requiresSignature = value; }

        private bool sendsNotifications;
        public bool SendsNotifications { get => sendsNotifications; set => sendsNotifications = value; }

        private Guid id;
        public Guid Id { get => id; set => id = value; }

        private string name;
        public string Name { get => name; set => name = value; }

        private string description;
        public string Description { get => description; set => description = value; }

        private XmlDocument configurationXml;
        /// <summary>
        /// AllowHtml makes ASP.NET MVC model binding skip request validation for this value, so
        /// markup inside the XML does not get the request rejected.
        /// </summary>
        [AllowHtml]
        public XmlDocument ConfigurationXml { get => configurationXml; set => configurationXml = value; }

        private XmlDocument responsesXml;
        [AllowHtml]
        public XmlDocument ResponsesXml { get => responsesXml; set => responsesXml = value; }

        private TemplateInteractionScopeModel templateStepScope;
        public TemplateInteractionScopeModel TemplateStepScope { get => templateStepScope; set => templateStepScope = value; }

        private Guid referencedWorkletId;
        public Guid ReferencedWorkletId { get => referencedWorkletId; set => referencedWorkletId = value; }

        private Guid parentStepId;
        public Guid ParentStepId { get => parentStepId; set => parentStepId = value; }

        private List<TemplateStepActionModel> timedActions;
        /// <summary>
        /// The private setter means only this class can replace the list. Callers can still change
        /// the entries of the list it returns.
        /// </summary>
        public List<TemplateStepActionModel> TimedActions { get => timedActions; private set => timedActions = value; }

        private List<AddresseeModel> addressees;
        public List<AddresseeModel> Addressees { get => addressees; private set => addressees = value; }

        private List<EventMappingModel> eventHandlerMappings;
        public List<EventMappingModel> EventHandlerMappings { get => eventHandlerMappings; set => eventHandlerMappings = value; }

        private List<Guid> validationMappings;
        public List<Guid> ValidationMappings { get => validationMappings; set => validationMappings = value; }//Internal Restriction Mapping

        private Guid taskManagerId;
        public Guid TaskManagerId { get => taskManagerId; set => taskManagerId = value; } //step Settings

        private Guid alternativeAddresseeId;
        public Guid AlternativeAddresseeId { get => alternativeAddresseeId; set => alternativeAddresseeId = value; }

        private Guid templateStepClassId;
        public Guid TemplateStepClassId { get => templateStepClassId; set => templateStepClassId = value; }

        /// <summary>
        /// Property to be used for graphic REPRESENTATION only. This MUST NEVER be passed to service when saving,
        /// it is an enclosed graphic representation that exclude roles config and steps graphic dimensions.
        /// It can only be set internally to avoid unwanted overriding without any refresh, that MUST always come from
        /// service graphic properties API.
        /// </summary>
        private XmlDocument graphicConfigurationXml;
        /// <summary>
        /// Json.NET skips this property both ways. A serialized model never carries it, and
        /// incoming JSON can never set it.
        /// </summary>
        [JsonIgnore]
        public XmlDocument _GraphicConfigurationXml { get => graphicConfigurationXml; internal set => graphicConfigurationXml = value; }
    }

    public class TemplateStepModel : TemplateStepBaseModel, ITemplateItemModel
    {
        private Guid templateId;
        public Guid TemplateId { get => templateId; set => templateId = value; }

        private Guid versionId;
        public Guid VersionId { get => versionId; set => versionId = value; }

        /// <summary>
        /// Leaves every field at its default for callers that fill the properties one by one.
        /// </summary>
        public TemplateStepModel()
        {
        }

        /// <summary>
        /// Sets only the four identifying ids; all other properties keep their defaults.
        /// </summary>
        public TemplateStepModel(Guid templateId, Guid versionId, Guid id, Guid templateStepClassId)
        {
            TemplateId = templateId;
            VersionId = versionId;
            Id = id;
            TemplateStepClassId = templateStepClassId;
        }

        /// <summary>
        /// Explicit interface member: the container seen through ITemplateItemModel is the version.
        /// It is not visible on a TemplateStepModel reference.
        /// </summary>
        Guid ITemplateItemModel.ContainerId => VersionId;
        /// <summary>
        /// Always Step, so code working through ITemplateItemModel can tell steps apart from other
        /// item kinds.
        /// </summary>
        public Fennorix.Common.TemplateItemType ItemType => Fennorix.Common.TemplateItemType.Step;
    }
}
