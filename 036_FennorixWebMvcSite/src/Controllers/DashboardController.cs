/*
 * Serves dashboards in the MVC site: it lists and renders them, renders single view, chart and KPI
 * items as partials, and creates, edits, copies and deletes dashboards. It also imports and
 * exports dashboards as XML. Requests pass from action parameters to the static action classes,
 * such as DashboardActions and KpiActions, and the results go back as views or as a
 * JsonResultViewModel serialized to JSON. Save checks package permissions before any item is
 * written. Copy, Import and the JSON endpoints send back a status object rather than a full page
 * when they finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Fennorix.Common;
using Fennorix.Export;
using Fennorix.Export.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Extensions;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Extensions;
using System.Threading;
using System.Threading.Tasks;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class DashboardController : FennorixController
    {
        public async Task<ActionResult> Index(CancellationToken cancellationToken=default(CancellationToken))
        {
            // The reassigned token, not the caller's original, is the one passed to
            // DashboardActions below.
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var dashboards =await DashboardActions.GetAllDashboards(cancellationToken);
            return View(dashboards);
        }

        public async Task<ActionResult> Display(Guid dashboardId, bool isPersonal, CancellationToken cancellationToken=default(CancellationToken))
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            var dashboard = await DashboardActions.GetDashboardDisplayInfo(dashboardId, isPersonal, cancellationToken);
            return View("CustomDashboard", dashboard);
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Save(DashboardModel dashboardModel)
        {
            // A system dashboard needs the EditSystemDashboards permission, and the check is made
            // without a package id.
            if (dashboardModel.IsSystemDashboard && !await PackageActions.IsOperationAllowedAsync(PackageOperation.EditSystemDashboards))
            {
                throw new NotAuthorizedException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(PackageOperation.EditSystemDashboards, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // A non-system dashboard is rejected only when all three conditions hold. The user
            // lacks ManagePersonalPreferences for the model's package, and the dashboard's
            // MemberId is not the session user. So a user saving their own personal dashboard
            // passes even without that permission.
            if (!dashboardModel.IsSystemDashboard && !await PackageActions.IsOperationAllowedAsync(PackageOperation.ManagePersonalPreferences, dashboardModel.PackageId) && dashboardModel.MemberId != SessionManager.SessionInformation.UserId)
            {
                throw new NotAuthorizedException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(PackageOperation.ManagePersonalPreferences, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Items are written only after both permission checks have passed without throwing.
            await DashboardActions.UpdateDashboardItems(dashboardModel);
            var result = new JsonResultViewModel
            {
                Result = JsonResultType.OK
            };

            // Property names keep their C# casing, so the body carries "Result" rather than
            // "result".
            return Content(JsonHelper.SerializeObjectWithoutCamel(result, Newtonsoft.Json.DateParseHandling.DateTime).ToString(), "application/json");
        }

        public ActionResult DisplayViewItem(ViewDashboardItemModel viewDashboard)
        {
            // An item posted with an empty id gets a fresh Guid, so every rendered partial has a
            // non-empty id.
            if (viewDashboard.Id == Guid.Empty)
            {
                viewDashboard.Id = Guid.NewGuid();
            }
            return PartialView("_ViewDashboardItem", viewDashboard);
        }

        public ActionResult DisplayChartItem(ChartDashboardItemModel chartDashboard)
        {
            // This uses the same empty-id rule as DisplayViewItem, so a chart item always renders
            // with a non-empty id.
            if (chartDashboard.Id == Guid.Empty)
            {
                chartDashboard.Id = Guid.NewGuid();
            }
            return PartialView("_ChartDashboardItem", chartDashboard);
        }

        public async Task<ActionResult> DisplayKpiItem(KpiDashboardItemModel kpiDashboard, CancellationToken cancellationToken=default(CancellationToken))
        {
            cancellationToken = LinkCancellationAndDisconnectedToken(cancellationToken);
            if (kpiDashboard.Id == Guid.Empty)
            {
                kpiDashboard.Id = Guid.NewGuid();
            }
            // KPI partials need their data, so the KPI is loaded by KpiId before rendering. Unlike
            // view and chart items, this makes the action asynchronous.
            kpiDashboard.DataModel = await KpiActions.GetKpi(kpiDashboard.KpiId, kpiDashboard.IsPersonal, cancellationToken);
            // The partial name is built from the graphic type, so a GraphicType that prints as
            // "Bar" selects "_KpiDashboardBar".
            return PartialView("_KpiDashboard" + kpiDashboard.GraphicType, kpiDashboard);
        }

        public ActionResult SelectPackageToNewDashboard()
        {
            // Reuses the shared package-selection view, with ItemType.Dashboard as its model.
            return View("~/Views/Settings/SelectPackage.cshtml", ItemType.Dashboard);
        }

        // GET: /Dashboard/New
        public ActionResult New(Guid packageId, CustomDashboardType dashboardType)
        {
            // Guid.Empty marks a dashboard that has not been stored yet, and it goes to the same
            // Edit view that existing dashboards use.
            var dashboardModel = new DashboardModel
            {
                Id = Guid.Empty,
                PackageId = packageId
            };

            // A personal dashboard is tied to the current user through MemberId. For any other
            // type, MemberId is left unset.
            if (dashboardType == CustomDashboardType.Personal)
            {
                dashboardModel.MemberId = SessionManager.SessionInformation.UserId;
            }
            return View("Edit", dashboardModel);
        }

        // GET: /Dashboard/Edit
        public async Task<ActionResult> Edit(Guid dashboardId, bool isPersonal)
        {
            var dashboardModel = await DashboardActions.GetPackageCustomDashboard(dashboardId, isPersonal);
            // The page lists the dashboard's items and every view, chart and KPI the user may place on it.
            dashboardModel.Items = (await DashboardActions.GetDashboardDisplayInfo(dashboardId, isPersonal)).Items;
            // The view list is the package's menu views, cast to ViewModel, followed by the system
            // views. Both are taken from the root package.
            ViewBag.Views = (await NavigationActions.GetPackageViewsForMenu(PackageInfo.RootPackageId)).Cast<ViewModel>().Concat(await ViewActions.GetSystemViews()).ToList();
            // Charts and KPIs are also taken from the root package, not from the dashboard's own
            // package.
            ViewBag.Charts = await ChartActions.GetAllCustomCharts(PackageInfo.RootPackageId);
            ViewBag.Kpis = await KpiActions.GetAllKpis(PackageInfo.RootPackageId);
            return View("Edit", dashboardModel);
        }

        public async Task<ActionResult> Copy(Guid dashboardId, bool isPersonal)
        {
            // The copy gets a new id and the source name with "_1" added, so "Sales" becomes
            // "Sales_1".
            var dashboardView = await DashboardActions.GetDashboardDisplayInfo(dashboardId, isPersonal);
            dashboardView.Id = Guid.NewGuid();
            dashboardView.Name = dashboardView.Name + "_1";
            var newItems = new List<DashboardItemModel>();
            foreach (var item in dashboardView.Items)
            {
                // Each item keeps its content, but its id is reset to Guid.Empty before the items
                // are saved under the new dashboard.
                item.Id = Guid.Empty;
                newItems.Add(item);
            }
            dashboardView.Items = newItems;
            dashboardView.Description = string.Empty;

            // The copy is stored only when it has at least one item. Otherwise it is shown in Edit
            // without being saved.
            if (dashboardView.Items != null && dashboardView.Items.Count > 0)
            {
                await DashboardActions.UpdateCustomDashboard(dashboardView);
                await DashboardActions.UpdateDashboardItems(dashboardView);
            }

            // The name is cleared after saving, so the edit form opens with a blank name even
            // though the stored copy is named with "_1".
            dashboardView.Name = string.Empty;
            return View("Edit", dashboardView);
        }

        // POST: /Dashboard/Edit
        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Edit(DashboardModel templateDashboard)
        {
            // This stores only the dashboard's own fields. Items are written separately through
            // Save.
            await DashboardActions.UpdateCustomDashboard(templateDashboard);
            var result = new JsonResultViewModel
            {
                Result = JsonResultType.OK
            };

            return Content(JsonHelper.SerializeObjectWithoutCamel(result, Newtonsoft.Json.DateParseHandling.DateTime).ToString(), "application/json");
        }

        // DELETE: /Dashboard/Delete
        [JsonErrorHandler]
        [HttpDelete]
        public async Task<ContentResult> Delete(Guid dashboardId, bool isPersonal)
        {
            // The isPersonal flag is forwarded so the delete targets the right kind of dashboard.
            await DashboardActions.DeleteCustomDashboard(dashboardId, isPersonal);
            var result = new JsonResultViewModel
            {
                Result = JsonResultType.OK
            };

            return Content(JsonHelper.SerializeObjectWithoutCamel(result, Newtonsoft.Json.DateParseHandling.DateTime).ToString(), "application/json");
        }

        // POST: /Dashboard/Import
        [HttpPost]
        public async Task<ActionResult> Import()
        {
            try
            {
                var request = HttpContext.Request;
                if (request.Files != null)
                {
                    // Only the first uploaded file is read. With no file in the collection, the
                    // indexer throws and the outer handler reports a format error.
                    var file = request.Files[0];
                    using (var reader = new System.IO.StreamReader(file.InputStream))
                    {
                        // The whole file is read into memory and deserialized as an array of
                        // DashboardMessage.
                        var items = SerializationUtility.XmlToObject<DashboardMessage[]>(reader.ReadToEnd());

                        try
                        {
                            await DashboardActions.ImportDashboards(items);
                        }
                        catch (Exception e)
                        {
                            // An import failure is reported with the exception's own message,
                            // which is kept in TempData across the redirect to Index.
                            TempData["TypeMsg"] = "error";
                            TempData["Msg"] = e.Message;
                            return Redirect(Url.Action("Index"));
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any other failure, including XML that cannot be deserialized, shows the generic
                // file-format message.
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = Resources.FileFormatError;
                return Redirect(Url.Action("Index"));
            }

            // Success is reported whenever no exception occurred, which includes the case where
            // Files is null.
            TempData["TypeMsg"] = "success";
            TempData["Msg"] = Resources.ItemsImportedCorrectly;
            return Redirect(Url.Action("Index"));
        }


        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> Delete(List<ItemExportModel> items)
        {
            // Each dashboard is deleted on its own, so one failure does not stop the rest.
            var result = new List<JsonResultViewModel>();
            foreach (var dashboard in items)
            {
                try
                {
                    await DashboardActions.DeleteCustomDashboard(dashboard.Id, dashboard.IsPersonal);
                    result.Add(new JsonResultViewModel { Result = JsonResultType.OK, Data = dashboard });
                }
                catch (FunctionalException e)
                {
                    // A FunctionalException passes its message to the client. Any other exception
                    // is replaced by a generic error text.
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = dashboard, Message = e.Message });
                }
                catch (Exception)
                {
                    result.Add(new JsonResultViewModel { Result = JsonResultType.Error, Data = dashboard, Message = Resources.AnErrorOcurred });
                }
            }
            // The outer Result is always OK. The per-item outcomes are in Data, as a list of
            // JsonResultViewModel.
            return Content(JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel { Result = JsonResultType.OK, Data = result }, Newtonsoft.Json.DateParseHandling.DateTime).ToString(), "application/json");
        }

        // GET: /Dashboard/ExportAll
        [JsonErrorHandler]
        [HttpGet]
        public async Task<FileResult> ExportAll()
        {
            //return System root dashboards
            var itemsToExport = await DashboardActions.GetAllDashboardsToExport(PackageInfo.RootPackageId);

            var dashboardsExport = new List<DashboardMessage>();
            foreach (var dashboard in itemsToExport)
            {
                // Each exported dashboard is cast to CustomDashboardMessage and converted with
                // ExportHelper.Transform.
                dashboardsExport.Add(ExportHelper.Transform((CustomDashboardMessage)dashboard));
            }

            // The XML string is encoded as UTF-8 bytes and sent as a download named
            // DashboardExport.xml.
            var stream = System.Text.Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(dashboardsExport.ToArray()));

            return File(stream, "text/xml", "DashboardExport.xml");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<FileResult> ExportSelection(List<ItemExportModel> itemExportModels)
        {
            var dashboards = new List<DashboardMessage>();
            foreach (var itemExportModel in itemExportModels)
			{
			    // Personal dashboards in the selection are skipped without any notice. Only
			    // non-personal ones are fetched by id and exported.
			    if (!itemExportModel.IsPersonal)
			    {
                    dashboards.Add(await DashboardActions.GetDashboardMessage(itemExportModel.Id));
                }
            }
		
            var stream = System.Text.Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(dashboards.ToArray()));

            return File(stream, "text/xml", "DashboardExport.xml");
        }
    }
}
