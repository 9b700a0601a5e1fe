using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// The configuration panel of a step of a template version: the settings every step class has
    /// (name, description, help, notifications, task manager, alternative addressee, signature,
    /// event handlers), as properties the step configuration view renders.
    /// </summary>
    public class StepConfigBaseModel
    {
        public PropertyModel TemplateStepId { get; } = new PropertyModel { Name = "TemplateStepId", Scope = ItemScope.Hidden };
        public PropertyModel TemplateStepClassId { get; } = new PropertyModel { Name = "TemplateStepClassId", Scope = ItemScope.Hidden };
        public PropertyModel Name { get; } = new PropertyModel { Name = "Name", Label = Mvc.Properties.Resources.Name, Scope = ItemScope.NonVersionLevel };
        public PropertyModel Description { get; } = new PropertyModel { Name = "Description", Label = Mvc.Properties.Resources.Description, Scope = ItemScope.NonVersionLevel };
        public PropertyModel HelpText { get; } = new PropertyModel { Name = "HelpText", Scope = ItemScope.NonVersionLevel };
        public PropertyModel SendsNotifications { get; } = new PropertyModel { Name = "SendsNotifications", Label = Mvc.Properties.Resources.SendsNotifications, Scope = ItemScope.NonVersionLevel };
        public PropertyModel TaskManagerId { get; } = new PropertyModel { Name = "TaskManagerId", Scope = ItemScope.NonVersionLevel };
        public PropertyModel AlternativeAddresseeId { get; } = new PropertyModel { Name = "AlternativeAddresseeId", Scope = ItemScope.NonVersionLevel };
        public PropertyModel RequiresSignature { get; } = new PropertyModel { Name = "RequiresSignature", Scope = ItemScope.NonVersionLevel };
        public EventSelectorPropertyModel EventHandlerMappings { get; } = new EventSelectorPropertyModel { Name = "EventHandlerMappings", Scope = ItemScope.NonVersionLevel };

        /// <summary>
        /// The template and version the step belongs to, and the steps before and after it.
        /// </summary>
        public Guid TemplateId { get; private set; }
        public Guid VersionId { get; private set; }
        public List<TemplateStepConnectionModel> IncomingConnections { get; private set; } = new List<TemplateStepConnectionModel>();
        public List<TemplateStepConnectionModel> OutgoingConnections { get; private set; } = new List<TemplateStepConnectionModel>();

        /// <summary>
        /// Every property of the panel, in the order the view shows them.
        /// </summary>
        public virtual IEnumerable<PropertyModel> Properties => new[] { TemplateStepId, TemplateStepClassId, Name, Description, HelpText, SendsNotifications, TaskManagerId, AlternativeAddresseeId, RequiresSignature, EventHandlerMappings };

        /// <summary>
        /// A stored step of this class.
        /// </summary>
        public virtual void LoadConfiguration(TemplateStepModel step, List<TemplateStepConnectionModel> incoming, List<TemplateStepConnectionModel> outgoing)
        {
            LoadDefaultConfiguration(step.TemplateId, step.VersionId, incoming, outgoing);
            TemplateStepId.Value = step.Id.ToString();
        }

        /// <summary>
        /// A new step of this class: its default name is the class's.
        /// </summary>
        public virtual void LoadDefaultConfiguration(Guid templateId, Guid versionId, List<TemplateStepConnectionModel> incoming, List<TemplateStepConnectionModel> outgoing)
        {
            TemplateId = templateId;
            VersionId = versionId;
            IncomingConnections = incoming ?? new List<TemplateStepConnectionModel>();
            OutgoingConnections = outgoing ?? new List<TemplateStepConnectionModel>();
            Name.Value = DefaultName;
        }

        protected virtual string DefaultName => string.Empty;

        /// <summary>
        /// Every property shown only, as a version not checked out by the user shows it.
        /// </summary>
        public virtual void SetReadOnlyMode()
        {
            foreach (var property in Properties.Where(p => p.Scope > ItemScope.VersionLevel))
                property.Scope = ItemScope.VersionLevel;
        }
    }
}
