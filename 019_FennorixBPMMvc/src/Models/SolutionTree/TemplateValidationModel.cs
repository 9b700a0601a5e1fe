/*
 * Data holder for a template validation item, exposed as an ITemplateItemModel of kind Validation.
 */
using System.Collections.Generic;
using Fennorix.Common;
using System;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public class TemplateValidationModel : ITemplateItemModel
    {
        private Guid id;
        public Guid Id { get => id; set => id = value; }

        private Guid containerId;
        public Guid ContainerId { get => containerId; set => containerId = value; }

        private string name;
        public string Name { get => name; set => name = value; }

        private string description;
        public string Description { get => description; set => description = value; }

        /// <summary>
        /// A new model starts with an empty ValidationInfoModel rather than null.
        /// </summary>
        private ValidationInfoModel info = new ValidationInfoModel();
        public ValidationInfoModel Info { get => info; set => info = value; }

        private bool isReadOnly;
        public bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }

        /// <summary>
        /// Starts empty, and the auto-property setter allows replacing it.
        /// </summary>
        public List<string> Components { get; set; } = new List<string>();
        public bool IgnoreDebugInfo { get; set; }


        /// <summary>
        /// Fixed to Validation for every instance; it has no setter.
        /// </summary>
        public TemplateItemType ItemType => TemplateItemType.Validation;
    }
}
