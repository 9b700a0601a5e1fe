using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The view reads of the public services (066), in the back end's messages.
    /// </summary>
    public partial class ViewActions
    {
        public Task<List<TemplateViewMessage>> GetPackageViews(TemplateViewRequestResponse req)
        {
            // Returns the back end's messages unmapped. ViewActions.GetAllViews turns them into
            // view models.
            return SessionManager.Connector.PutAsync<List<TemplateViewMessage>>("GetTemplateViews", req);
        }

        public Task<TemplateViewMessage> GetPackageView(Guid viewId, bool isPersonal)
        {
            // A personal view is read through the user's own operation, so the same id under the
            // other flag asks a different operation.
            return SessionManager.Connector.GetAsync<TemplateViewMessage>(isPersonal ? "GetMyTemplateView" : "GetTemplateView", new { viewId });
        }

        public Task<TemplateViewMessage> GetPackageViewWithPermissions(Guid viewId)
        {
            return SessionManager.Connector.GetAsync<TemplateViewMessage>("GetTemplateViewWithPermissions", new { viewId });
        }
    }
}
