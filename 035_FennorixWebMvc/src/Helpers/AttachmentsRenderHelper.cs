/*
 * Builds the relative API URIs an attachments widget calls in three situations: starting a flow,
 * showing a flow, and showing a task. Each public method builds query strings through the
 * FormatIdStep overloads. Those overloads fill a key/value dictionary and hand it to
 * FormatIdParameter, which URL-encodes and joins it with "&". The start-flow path also reads the
 * tenant id from the current session manager. The four URIs go into AttachmentsRenderOptions,
 * whose leading flag is true only for the start-flow case.
 */
using Fennorix.Web.Mvc.Models;
using Qframework.Web.Mvc.SessionManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Fennorix.Web.Mvc.Helpers
{
    public class AttachmentsRenderHelper
    {
        private static string FormatControllerPath()
        {
            return "Attachment";
        }

        private static string FormatAsGuestPath()
        {
            return "Guest/";
        }

        /// <summary>
        /// With asGuest the "Guest/" segment goes before the action name, giving for example
        /// "Api/Attachment/Guest/GetUploadById?templateId=…&amp;versionId=…&amp;tenantId=…". The
        /// upload-data URI never gets that segment and is filtered by flowId only. There is no
        /// download URI, so an empty string is passed.
        /// </summary>
        public static AttachmentsRenderOptions ForStartFlow(FlowModel model, bool asGuest)
        {
            string asGuestParam = asGuest ? FormatAsGuestPath() : string.Empty;
            string templateIdParam = FormatIdStep(model.TemplateId, model.VersionId);

            string getUploadUri = $"Api/{FormatControllerPath()}/{asGuestParam}GetUploadById?{templateIdParam}";
            string uploadUri = $"Api/{FormatControllerPath()}/{asGuestParam}UploadById?{templateIdParam}";
            string uploadFilterId = FormatIdStep(model.FlowId);
            string uploadDataId = $"Api/{FormatControllerPath()}/UploadData?{FormatIdStepEntity()}&{uploadFilterId}";
            string downloadDataId = string.Empty;

            return new AttachmentsRenderOptions(true, getUploadUri, uploadUri, uploadDataId, downloadDataId);
        }

        /// <summary>
        /// Every URI is keyed by flowId. The download URI uses the FlowModel overload, so it
        /// carries Flow as the entity root type. If the model is really a TaskModel, that overload
        /// also appends the step ids.
        /// </summary>
        public static AttachmentsRenderOptions ForDisplayFlow(FlowModel model)
        {
            string idFilter = FormatIdStep(model.FlowId);

            string getUploadUri = $"Api/{FormatControllerPath()}/GetListById?{idFilter}";
            string uploadUri = $"Api/{FormatControllerPath()}/UploadByInstanceId?{idFilter}";
            string uploadDataId = $"Api/{FormatControllerPath()}/UploadData?{FormatIdStepEntity()}&{idFilter}";
            string downloadDataId = $"Api/{FormatControllerPath()}/DownloadByInstanceId?{FormatIdStep(model)}";

            return new AttachmentsRenderOptions(false, getUploadUri, uploadUri, uploadDataId, downloadDataId);
        }

        public static AttachmentsRenderOptions ForDisplayTask(TaskModel model)
        {
            string idStep = FormatIdStep(model);
            // Guest tasks are routed to the "Guest/" variants of every action, including
            // upload-data and download.
            string asGuestByEmailParam = (model is GuestTaskModel) ? FormatAsGuestPath() : string.Empty;

            string getUploadUri = $"Api/{FormatControllerPath()}/{asGuestByEmailParam}GetFlowStepById?{idStep}";
            string uploadUri = $"Api/{FormatControllerPath()}/{asGuestByEmailParam}UploadByFlowStepId?{idStep}";
            string uploadDataId = $"Api/{FormatControllerPath()}/{asGuestByEmailParam}UploadDataByFlowStepId?{FormatIdStepEntity()}&{idStep}";
            // The cast gives the argument the static type FlowModel, which selects the FlowModel
            // overload rather than the TaskModel one. The download query then carries entityIdType
            // and entityRootType Flow plus the step ids, instead of templateId.
            string downloadDataId = $"Api/{FormatControllerPath()}/{asGuestByEmailParam}DownloadByFlowStepId?{FormatIdStep(model as FlowModel)}";

            return new AttachmentsRenderOptions(false, getUploadUri, uploadUri, uploadDataId, downloadDataId);
        }

        /// <summary>
        /// Produces a single pair, e.g. "flowId=" followed by the Guid in its default hyphenated
        /// form. UrlEncode leaves the hyphens unchanged.
        /// </summary>
        private static string FormatIdStep(Guid id)
        {
            string guidParam = FormatIdParameter(new Dictionary<string, string>()
            {
                { "flowId", id.ToString() },
            });
            return guidParam;
        }

        /// <summary>
        /// Always yields the same two pairs, which name Step as the entity root type and
        /// System.Guid as its id type. Upload-data URIs combine them with the id filter.
        /// </summary>
        private static string FormatIdStepEntity()
        {
            string guidParam = FormatIdParameter(new Dictionary<string, string>()
            {
                { "entityIdType", "System.Guid" },
                { "entityRootType", "Fennorix.BusinessLayer.Models.Step" },
            });
            return guidParam;
        }

        private static string FormatIdStep(TaskModel model)
        {
            var ids = new Dictionary<string, string>()
            {
                { "flowId", model.FlowId.ToString() },
                { "flowStepId", model.FlowStepId.ToString() },
                { "flowStepToId", model.FlowStepToId.ToString() },
                { "templateId", model.TemplateId.ToString() },
            };

            // Guest tasks also carry tenant, token and email, so the endpoint gets everything it
            // needs from the query string.
            if(model is GuestTaskModel guestTask)
            {
                ids.Add("tenantId", guestTask.TenantId.ToString());
                ids.Add("token", guestTask.Token);
                ids.Add("email", guestTask.Email);
            }

            string guidParam = FormatIdParameter(ids);
            return guidParam;
        }


        private static string FormatIdStep(FlowModel model)
        {
            var ids = new Dictionary<string, string>()
            {
                { "flowId", model.FlowId.ToString() },
                { "entityIdType", "System.Guid" },
                { "entityRootType", "Fennorix.BusinessLayer.Models.Flow" },
            };

            if (model is TaskModel task)
            {
                ids.Add("flowStepId", task.FlowStepId.ToString());
                ids.Add("flowStepToId", task.FlowStepToId.ToString());

                if (task is GuestTaskModel guestTask)
                {
                    ids.Add("tenantId", guestTask.TenantId.ToString());
                    ids.Add("token", guestTask.Token);
                    ids.Add("email", guestTask.Email);
                }
            }

            string guidParam = FormatIdParameter(ids);
            return guidParam;
        }

        private static string FormatIdStep(Guid templateId, Guid versionId)
        {
            // The tenant comes from the session of the current request rather than from the model.
            var tenantId = SessionManagerHelper.GetCurrentSessionManagerOrNull().ResolveTenantId();

            var ids = new Dictionary<string, string>
            {
                { "templateId", templateId.ToString() },
                { "versionId", versionId.ToString() },
                { "tenantId", tenantId.ToString() }
            };

            string guidParam = FormatIdParameter(ids);
            return guidParam;
        }

        /// <summary>
        /// Keys are always encoded. A value that starts and ends with "%" is passed through
        /// unchanged, which includes the one-character string "%". Any other value is encoded, so
        /// "a b" becomes "a+b". An empty dictionary yields an empty string. A null value throws
        /// NullReferenceException at the StartsWith check.
        /// </summary>
        private static string FormatIdParameter(Dictionary<string, string> parameters)
        {
            List<string> encodedPars = new List<string>();

            foreach (var parameter in parameters)
            {
                string guidParams = HttpUtility.UrlEncode(parameter.Key);

                string value = parameter.Value;
                if (!(value.StartsWith("%") && value.EndsWith("%")))
                    value = HttpUtility.UrlEncode(value);

                encodedPars.Add($"{guidParams}={value}");
            }

            return string.Join("&", encodedPars);
        }
    }
}
