/*
 * Serializable package operation carrying the Guids of template data items to delete, in a list
 * that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateData
{
    [Serializable]
    public class DeleteTemplateDataOperationMessage : PackageOperationMessage
    {
        private List<Guid> templateDataIds = new List<Guid>();
        public DeleteTemplateDataOperationMessage() { }
        /// <summary>
        /// Keeps the caller's list by reference, so passing null leaves TemplateDataIds null.
        /// </summary>
        public DeleteTemplateDataOperationMessage(List<Guid> templateDataIds)
        {
            this.TemplateDataIds = templateDataIds;
        }

        public List<Guid> TemplateDataIds { get => templateDataIds; set => templateDataIds = value; }
    }
}
