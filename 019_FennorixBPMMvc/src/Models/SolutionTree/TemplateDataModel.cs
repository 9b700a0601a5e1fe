using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A data item of a template.
    /// </summary>
    [Serializable]
    public class TemplateDataModel : ITemplateItemModel
    {
        public Guid Id { get; set; }
        public Guid ContainerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ToolTip { get; set; }
        /// <summary>
        /// TabOrder is a short, not an int, so values above 32767 do not fit.
        /// </summary>
        public short TabOrder { get; set; }
        public string Label { get; set; }
        public string LineBlock { get; set; }
        public string GroupName { get; set; }
        public Guid DataDomainId { get; set; }
        public string DataDomainName { get; set; }
        public bool IsArray { get; set; }
        public bool IsReadOnly { get; set; }
        public List<DataInstanceMessage> DefaultValues { get; set; } = new List<DataInstanceMessage>();
        /// <summary>
        /// DefaultValue sits beside the DefaultValues list, but only the list and
        /// DefaultValueForNewInstance reach the request below.
        /// </summary>
        public string DefaultValue { get; set; }
        public string DefaultValueForNewInstance { get; set; }
        public List<TemplateDataParameterMessage> Parameters { get; set; } = new List<TemplateDataParameterMessage>();
        public Guid Template { get; set; }
        public TemplateItemPropertiesModel Properties { get; set; } = new TemplateItemPropertiesModel();

        public TemplateItemType ItemType => TemplateItemType.ApplicationData;

        /// <summary>
        /// Only the listed fields are sent. ContainerId, Template, IsReadOnly, DefaultValue and
        /// Properties stay behind.
        /// </summary>
        public CreateUpdateTemplateDataRequest ToCreateUpdateRequest()
        {
            return new CreateUpdateTemplateDataRequest
            {
                Id = Id, Name = Name, Description = Description, ToolTip = ToolTip, TabOrder = TabOrder, Label = Label,
                LineBlock = LineBlock, GroupName = GroupName, DataDomainId = DataDomainId, DataDomainName = DataDomainName,
                IsArray = IsArray, DefaultValues = DefaultValues, DefaultValueForNewInstance = DefaultValueForNewInstance, Parameters = Parameters
            };
        }
    }
}
