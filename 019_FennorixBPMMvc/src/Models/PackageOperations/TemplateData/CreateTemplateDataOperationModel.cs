/*
 * Holds template data models for a create operation. ToRequest converts each with
 * ToCreateUpdateRequest, in order, into a CreateTemplateDataOperationMessage.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.TemplateData;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.TemplateData
{
    /// <summary>
    /// [Serializable] opts the type into runtime serialization, which stores fields such as the
    /// private _TemplateData.
    /// </summary>
    [Serializable]
    public class CreateTemplateDataOperationModel : PackageOperationModel
    {
        private List<TemplateDataModel> _TemplateData = new List<TemplateDataModel>();

        public CreateTemplateDataOperationModel() : base() { }

        public List<TemplateDataModel> TemplateData
        {
            get { return this._TemplateData; }
            set { this._TemplateData = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            // A null TemplateData throws here; an empty list yields an empty message.
            return new CreateTemplateDataOperationMessage(this.TemplateData.ConvertAll(_ => _.ToCreateUpdateRequest()));
        }
    }
}
