/*
 * Holds the ids of template data entries to delete. ToRequest hands the list directly to a
 * DeleteTemplateDataOperationMessage.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateData;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.TemplateData
{
    [Serializable]
    public class DeleteTemplateDataOperationModel : PackageOperationModel
    {
        /// <summary>
        /// Starts empty so a freshly built model has a usable list. The setter may still store
        /// null, and that null then reaches the message.
        /// </summary>
        private List<Guid> _TemplateDataIds = new List<Guid>();

        public DeleteTemplateDataOperationModel() : base() { }
        
        public List<Guid> TemplateDataIds
        {
            get { return this._TemplateDataIds; }
            set { this._TemplateDataIds = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            return new DeleteTemplateDataOperationMessage(this.TemplateDataIds);
        }
    }
}
