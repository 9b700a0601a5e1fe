/*
 * Holds the graph XML and the template steps for an update-graph operation. ToRequest creates an
 * empty UpdateGraphRequest and lets BPMModelToMessageHelper.FillUpdateGraphRequest fill it from
 * both values. It then wraps the filled request in an UpdateGraphOperationMessage.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates.Operations;
using Fennorix.BusinessLayer.Messages.Templates.Operations.Graph;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Models.PackageOperations.Graph
{
    public class UpdateGraphOperationModel : PackageOperationModel
    {
        /// <summary>
        /// Has no default, so it is null until set and is passed to the helper as it is.
        /// </summary>
        private string _GraphXml;
        private List<TemplateStepModel> _Steps = new List<TemplateStepModel>();

        public UpdateGraphOperationModel() : base() { }

        public string GraphXml
        {
            get { return this._GraphXml; }
            set { this._GraphXml = value; }
        }

        public List<TemplateStepModel> Steps
        {
            get { return this._Steps; }
            set { this._Steps = value; }
        }

        public override PackageOperationMessage ToRequest()
        {
            // The request must exist before the helper call, because the helper fills the object
            // it is given instead of returning one.
            var request = new UpdateGraphRequest();
            BPMModelToMessageHelper.FillUpdateGraphRequest(request, GraphXml, Steps);
            return new UpdateGraphOperationMessage(request);
        }
    }
}
