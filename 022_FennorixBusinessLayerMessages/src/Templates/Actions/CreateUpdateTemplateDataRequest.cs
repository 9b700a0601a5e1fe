/*
 * Plain data holder for one template data entry: identity, display text, tab order, grouping, its
 * data domain by both id and name, an array flag, and its default values and parameters.
 */
using System;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CreateUpdateTemplateDataRequest
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ToolTip { get; set; }
        public short TabOrder { get; set; }
        public string Label { get; set; }
        public string LineBlock { get; set; }
        public string GroupName { get; set; }
        public Guid DataDomainId { get; set; }
        public string DataDomainName { get; set; }
        public bool IsArray { get; set; }
        /// <summary>
        /// Starts as an empty list, so defaults can be added without a null check, though a setter
        /// can still put null here.
        /// </summary>
        public List<DataInstanceMessage> DefaultValues { get; set; } = new List<DataInstanceMessage>();
        public string DefaultValueForNewInstance { get; set; }
        public List<TemplateDataParameterMessage> Parameters { get; set; } = new List<TemplateDataParameterMessage>();

    }
}
