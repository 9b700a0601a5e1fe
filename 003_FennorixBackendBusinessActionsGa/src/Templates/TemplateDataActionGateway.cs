/*
 * Serves template data lookups from a TemplateDataAction built from ActionId per call.
 * Package-level reads pass only PackageId, and item reads pass only the request's DataId. The
 * description lookup forwards its request whole and returns the action's string.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Flows;    
using Qframework.BusinessLayer.Messages;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class TemplateDataActionGateway : BaseGateway
    {
        TemplateDataAction TemplateDataAction { get { return new TemplateDataAction(ActionId); } }

        public TemplateDataMessage GetTemplateData(SimplePackageRequestResponse req)
        {
            return TemplateDataAction.GetTemplateDataByPackageId(req.PackageId);
        }

        public TemplateDataMessage  GetInheritedTemplateData(SimplePackageRequestResponse req)
        {
            return TemplateDataAction.GetInheritedTemplateDataByPackageId(req.PackageId);
        }

        /// <summary>
        /// This method and GetTemplateDataRenderInfo read the same DataId field. One returns the
        /// datum itself and the other returns its render info.
        /// </summary>
        public DataMessage GetTemplateDatum(TemplateDataRequest req)
        {
            return TemplateDataAction.GetTemplateDatumById(req.DataId);
        }

        public DataRenderInfoMessage GetTemplateDataRenderInfo(TemplateDataRequest req)
        {
            return TemplateDataAction.GetTemplateDataRenderInfoById(req.DataId);
        }

        public string GetTemplateDataItemDescription(TemplateDataItemDescriptionRequest req)
        {
            return TemplateDataAction.GetTemplateDataItemDescription(req);
        }
    }
}
