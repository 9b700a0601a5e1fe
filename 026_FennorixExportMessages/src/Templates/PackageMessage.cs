using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>
    /// An exported package, template or template version with everything it holds: its graph, items and the
    /// packages under it.
    /// </summary>
    [Serializable]
    public class PackageMessage
    {
        public Guid Id { get; set; }
        public PackageType PackageType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsBpmn { get; set; }
        public Guid ProductionVersionId { get; set; }
        public bool NotifyErrorFlows { get; set; }
        public bool IsDraft { get; set; }
        public bool AllowStartAsGuest { get; set; }
        /// <summary>
        /// None of these lists is initialized, so each stays null until set and readers must check
        /// for null before walking it.
        /// </summary>
        public List<TemplateStageMessage> Stages { get; set; }
        public GraphMessage Graph { get; set; }
        public List<TemplateDataMessage> Data { get; set; }
        public List<DataDomainMessage> Domains { get; set; }
        public List<TemplateRoleMessage> Roles { get; set; }
        public List<EventHandlerMessage> EventHandlers { get; set; }
        public List<IntegrationMessage> Integrations { get; set; }
        public List<CustomFormMessage> CustomForms { get; set; }
        public List<WorkletMessage> Worklets { get; set; }
        public List<ValidationMessage> Validations { get; set; }
        public List<BotMessage> Bots { get; set; }
        public List<TemplateParameterMessage> TemplateParameters { get; set; }
        /// <summary>
        /// Sub-packages repeat this same shape, so one package can hold a tree of packages to any
        /// depth.
        /// </summary>
        public List<PackageMessage> SubPackages { get; set; }
    }
}
