using System;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Web.SessionManagement;

namespace Fennorix.Web.Services
{
    /// <summary>
    /// The package lists, views and template data of the Backend API, called as the caller's
    /// session.
    /// </summary>
    public static class PackageInfo
    {
        /// <summary>
        /// The rows of a list of the package: each list type is its own operation. The table keeps
        /// a name, which the JSON of the Backend API drops and SOAP needs.
        /// </summary>
        public static ListResponse GetPackageList(ViewType viewType, PackageListRequest request)
        {
            var response = WebSessionManager.Connector.Post<ListResponse>(ListOperation(viewType), request);
            if (response.ListData != null && string.IsNullOrEmpty(response.ListData.TableName))
            {
                response.ListData.TableName = "List";
            }

            return response;
        }

        public static ListResponse GetWorkQueueTasksTo(WorkQueueTasksToListRequest request)
        {
            return WebSessionManager.Connector.Post<ListResponse>("GetWorkQueueTasksTo", request);
        }

        public static TemplateDataMessage GetTemplateDataWholeBranch(PackageDataRequest request)
        {
            return WebSessionManager.Connector.Put<TemplateDataMessage>("GetTemplateDataWholeBranch", request);
        }

        public static TemplateViewMessage GetTemplateView(Guid viewId)
        {
            return WebSessionManager.Connector.Get<TemplateViewMessage>("GetTemplateView", new { viewId });
        }

        public static TemplateViewMessage GetMyTemplateView(Guid viewId)
        {
            return WebSessionManager.Connector.Get<TemplateViewMessage>("GetMyTemplateView", new { viewId });
        }

        /// <summary>
        /// The earlier list types name the lists of today's operations.
        /// </summary>
        private static string ListOperation(ViewType viewType)
        {
            switch (viewType)
            {
                case ViewType.TasksMine:
                    return "GetMyTasks";
                case ViewType.TemplatesMine:
                case ViewType.MyTemplatesVersions:
                    return "GetMyTemplateVersions";
                case ViewType.Templates:
                case ViewType.TemplatesVersions:
                    return "GetTemplateVersions";
                case ViewType.Instances:
                    return "GetFlows";
                case ViewType.RunningFlowsInstances:
                    return "GetTasksTo";
                default:
                    return "Get" + viewType;
            }
        }
    }
}
