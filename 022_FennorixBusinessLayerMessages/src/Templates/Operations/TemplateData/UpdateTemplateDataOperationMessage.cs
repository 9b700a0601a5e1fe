/*
 * Serializable package operation carrying requests that update template data items, in a list that
 * starts empty.
 */
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateData
{
    [Serializable]
    public class UpdateTemplateDataOperationMessage : PackageOperationMessage
    {
        private List<CreateUpdateTemplateDataRequest> templateData = new List<CreateUpdateTemplateDataRequest>();

        public UpdateTemplateDataOperationMessage() { }
        /// <summary>
        /// Stores the given list by reference, so later changes by the caller show through, and a
        /// null argument replaces the empty default.
        /// </summary>
        public UpdateTemplateDataOperationMessage(List<CreateUpdateTemplateDataRequest> templateData)
        {
            this.TemplateData = templateData;
        }

        public List<CreateUpdateTemplateDataRequest> TemplateData { get => templateData; set => templateData = value; }
    }
}
