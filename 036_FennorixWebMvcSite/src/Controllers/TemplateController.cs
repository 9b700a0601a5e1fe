/*
 * Serves template pages and JSON data for a template version. DisplayAllData renders the
 * template's info view. GetTemplateDataItems and GetTemplateRoles load data for a version and
 * return it as JSON wrapped in a JsonResultViewModel marked OK. DisplayGraph first settles on a
 * concrete version, then renders either a BPMN view or a graph image with clickable map areas.
 */
using Newtonsoft.Json;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Helpers;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Web.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class TemplateController : FennorixController
    {
        public async Task<ActionResult> DisplayAllData(Guid templateId, Guid templateVersionId)
        {
            var templateInfo = await PackageActions.GetTemplateInfo(templateId, templateVersionId);

            return View(templateInfo);
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetTemplateDataItems(Guid templateId, Guid versionId)
        {
            // The result is keyed by Guid, but only its values are used below, so the keys never
            // reach the client.
            var templateDataModelList = await PackageActions.GetTemplateData(versionId);
            List<Dictionary<string, object>> templateDataItems = GetTemplateDataItemsList(templateDataModelList);
            // Serializing without camel-casing keeps the dictionary keys exactly as written, such
            // as "Name" and "Multivalued", in the JSON the client reads.
            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = templateDataItems, Result = JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        /// <summary>
        /// Flattens each data model into a row with fixed keys. Rows follow the dictionary's
        /// enumeration order, and an empty input gives an empty list.
        /// </summary>
        private List<Dictionary<string, object>> GetTemplateDataItemsList(Dictionary<Guid, TemplateDataModel> dataItemsModel)
        {
            var templateData = new List<Dictionary<string, object>>();
            foreach (var dataItem in dataItemsModel.Values)
            {
                var templateDataItem = new Dictionary<string, object>();
                templateDataItem.Add("Name", dataItem.Name);
                templateDataItem.Add("Description", dataItem.Description);
                templateDataItem.Add("Domain", dataItem.DomainName);
                // The boolean is sent as localized yes/no text from the resources rather than as
                // true or false.
                templateDataItem.Add("Multivalued", dataItem.IsMultivalued ? Resources.Yes : Resources.No);
                templateDataItem.Add("Group", dataItem.Group);
                templateDataItem.Add("Line", dataItem.Line);
                templateData.Add(templateDataItem);
            }
            return templateData;
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetTemplateRoles(Guid templateId, Guid versionId)
        {
            var templateRoles = await PackageActions.GetInheritedTemplateRoles(versionId);
            // Role formatting is delegated to FlowController's static helper instead of being
            // built here.
            var templateRolesItems = FlowController.GetRolesList(templateRoles);
            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Data = templateRolesItems, Result = JsonResultType.OK }, DateParseHandling.DateTime).ToString(), "application/json");
        }

        [HttpGet]
        public async Task<ActionResult> DisplayGraph(Guid templateId, Guid templateVersionId, Guid? workletId, Guid? containerStepId, string stepName)
        {
            // An empty version id means the version currently in production. It is resolved first
            // because both the BPMN check and the graph branches need a concrete version.
            if (templateVersionId == Guid.Empty)
            {
                templateVersionId = await PackageActions.GetTemplateVersionInProduction(templateId);
            }

            var isBpmn = await PackageActions.IsBpmn(templateVersionId);

            // BPMN versions use a separate view and skip the image URL and map areas entirely.
            if (isBpmn)
            {
                var versionGraphInfo = await PackageActions.GetTemplateVersionGraphInfo(templateId, templateVersionId);
                return View("DisplayBpmnGraph", versionGraphInfo);
            }

            // The optional ids are appended with "&", which relies on the URL from Url.Action
            // already carrying a query string.
            var urlImage = Url.Action("Draw", "Graph", new { type = ImageRequestType.TemplateGraphImage, id = templateId, versionId = templateVersionId });

            if (containerStepId.HasValue)
            {
                urlImage += "&containerStepId=" + containerStepId.ToString();
            }

            if (workletId.HasValue)
            {
                urlImage += "&workletId=" + workletId.ToString();
            }

            var stepsCustomFormsHashList = ModelHelper.GetStepCustomForms("urlTemplate");

            // The map areas are computed with the same container and worklet ids as the image, so
            // the clickable regions line up with the drawn graph.
            var model = new GraphModel
            {
                UrlImage = urlImage,
                StepDetails = stepName,
                MapAreas = await GraphHelper.GetTemplateMapAreas(templateId, templateVersionId, containerStepId, workletId, stepsCustomFormsHashList)
            };

            return View(model);
        }
    }
}
