/*
 * Holds template data models for an update operation. ToRequest converts each with
 * ToCreateUpdateRequest, keeping count and order, into an UpdateTemplateDataOperationMessage.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateData;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.TemplateData
{
    /// <summary>
    /// [Serializable] lets runtime serializers store the private backing list.
    /// </summary>
    [Serializable]
    public class UpdateTemplateDataOperationModel : PackageOperationModel
    {
        private List<TemplateDataModel> _TemplateData = new List<TemplateDataModel>();

        public UpdateTemplateDataOperationModel() : base() { }
        
        public List<TemplateDataModel> TemplateData
        {
            get { return this._TemplateData; }
            set { this._TemplateData = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            // A null TemplateData, which the setter allows, throws here; an empty list gives an
            // empty message.
            return new UpdateTemplateDataOperationMessage(this.TemplateData.ConvertAll(_ => _.ToCreateUpdateRequest()));
        }
    }
}
