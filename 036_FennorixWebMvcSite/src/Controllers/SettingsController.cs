using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.Script.Serialization;
using Fennorix.BusinessLayer.Models;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.Common;
using Fennorix.Export.Messages.Templates;
using Fennorix.Mvc.Configuration;
using Fennorix.Mvc.Helpers;
using Fennorix.Shared.Mvc.Site.Models;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Configuration;
using Fennorix.Web.Mvc.Site.Handlers;
using Fennorix.Web.Mvc.Site.Helpers;
using Fennorix.Web.Mvc.Site.Models;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Authentication;
using Qframework.Web.Mvc;
using TimeZoneConverter;

namespace Fennorix.Web.Mvc.Site.Controllers
{
    public class SettingsController : FennorixController
    {
        /// <summary>
        /// Renders the shared ManageLinks view in sidebar mode after checking
        /// EditCustomizationSettings on the root package; a denied user gets NotAuthorizedException
        /// rather than a redirect. Links starts as an empty list and ManageMyLinks = false tells
        /// this page apart from the personal-links page, which renders the same view.
        /// </summary>
        public async Task<ActionResult> ManageSidebarMenu()
        {
            if (!await PackageInfo.IsOperationAllowedAsync(PackageInfo.RootPackageId,
                PackageOperation.EditCustomizationSettings))
                throw new NotAuthorizedException();

            ManageLinksViewModel viewModel = new ManageLinksViewModel
            {
                Links = new List<PackageLinkModel>(),
                Title = Fennorix.Web.Mvc.Site.Properties.Resources.CustomizeTheSidebarMenu,
                DisplayTitle = Fennorix.Web.Mvc.Site.Properties.Resources.CustomizeTheSidebarMenu,
                DisplayTitleDescription = Fennorix.Web.Mvc.Site.Properties.Resources.ThisPageAllowsYouToModifyTheSite,
                ManageMyLinks = false
            };

            return View("ManageLinks", viewModel);
        }

        /// <summary>
        /// Renders the same ManageLinks view as ManageSidebarMenu, with ManageMyLinks = true and
        /// the ManageMyLinks title. This action makes no package permission check.
        /// </summary>
        public ActionResult ManageMyLinks()
        {
            ManageLinksViewModel viewModel = new ManageLinksViewModel
            {
                Links = new List<PackageLinkModel>(),
                Title = Fennorix.Web.Mvc.Site.Properties.Resources.ManageMyLinks,
                DisplayTitle = Fennorix.Web.Mvc.Site.Properties.Resources.ManageMyLinks,
                DisplayTitleDescription = Fennorix.Web.Mvc.Site.Properties.Resources.ThisPageAllowsYouToModifyTheSite,
                ManageMyLinks = true
            };

            return View("ManageLinks", viewModel);
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> ManageSidebarMenu(List<PackageLinkModel> links)
        {
            // The links are saved first and the full set is read back afterwards, so the response
            // reflects what was stored rather than echoing the posted list.
            await LinkActions.UpdateLinks(links, CommonsHelper.GetRootPackageId());
            
            List<PackageLinkModel> result = await LinkActions.GetPackageLinks();

            foreach (PackageLinkModel link in result)
            {
                // Links read from storage need their display values computed before they go back
                // to the client; the call recurses into child nodes itself, so only top-level
                // links are looped here.
                FillPackageLinkDefaultValues(link);
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(
                        new JsonResultViewModel {Data = result, Result = JsonResultType.OK}).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ActionResult> ManageMyLinks(List<PackageLinkModel> links)
        {
            // Same save-then-reload order as the sidebar POST, but against the current user's
            // links through UpdateMyLinks and GetMyPackageLinks, still scoped by the root package
            // id.
            await LinkActions.UpdateMyLinks(links, CommonsHelper.GetRootPackageId());

            List<PackageLinkModel> result = await LinkActions.GetMyPackageLinks();

            foreach (PackageLinkModel link in result)
            {
                FillPackageLinkDefaultValues(link);
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(
                        new JsonResultViewModel {Data = result, Result = JsonResultType.OK}).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetSidebarMenu()
        {
            // Read-only counterpart of the sidebar POST: returns the stored sidebar links with
            // default values filled and nothing saved.
            List<PackageLinkModel> result = await LinkActions.GetPackageLinks();

            foreach (PackageLinkModel link in result)
            {
                FillPackageLinkDefaultValues(link);
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(
                        new JsonResultViewModel {Data = result, Result = JsonResultType.OK}).ToString(),
                    "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetMyLinks()
        {
            // Read-only counterpart of the ManageMyLinks POST, returning the current user's links
            // with default values filled.
            List<PackageLinkModel> result = await LinkActions.GetMyPackageLinks();

            foreach (PackageLinkModel link in result)
            {
                FillPackageLinkDefaultValues(link);
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(
                        new JsonResultViewModel {Data = result, Result = JsonResultType.OK}).ToString(),
                    "application/json");
        }

        /// <summary>
        /// Fills in values the client needs for display and walks the tree depth first through
        /// ChildNodes, so nested menus of any depth get the same treatment.
        /// </summary>
        private void FillPackageLinkDefaultValues(PackageLinkModel link)
        {
            // For system links, Name and Url are overwritten with the values LayoutHelper derives
            // from the link type, so whatever was stored for them is replaced on every read.
            if (link.IsSystemLink)
            {
                link.Name = LayoutHelper.GetMenuItemName(link.Type);
                link.Url = LayoutHelper.GetMenuItemUrl(link.Type);
            }

            // A missing icon is replaced by an empty one so that the CssClass assignment below has
            // an object to set.
            if (link.Icon == null)
            {
                link.Icon = new IconItemBaseModel();
            }

            // CssClass is recomputed from the icon name on every read, for system and custom links
            // alike.
            link.Icon.CssClass = LayoutHelper.GetIconCssClassByName(link.Icon.Name);

            foreach (var childLink in link.ChildNodes)
            {
                FillPackageLinkDefaultValues(childLink);
            }
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetPackageLink(Guid linkId)
        {
            // Unlike the list endpoints, this returns the bare link model with no
            // JsonResultViewModel wrapper and without FillPackageLinkDefaultValues.
            PackageLinkModel result = await LinkActions.GetPackageLink(linkId);

            return Content(JsonHelper.SerializeObjectWithoutCamel(result).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<FileResult> ExportLinks(Guid? linkId)
        {
            // A missing id becomes Guid.Empty, which is what GetLinksToExport then receives.
            if (!linkId.HasValue)
                linkId = Guid.Empty;

            List<LinkMessage> links = await LinkActions.GetLinksToExport(linkId.Value);

            // The links are written as an XML array of LinkMessage, UTF-8 encoded, and sent as the
            // download LinkExport.xml; ImportLinks reads back the same LinkMessage[] shape.
            byte[] outPutFile = Encoding.UTF8.GetBytes(SerializationUtility.ObjectToXmlString(links.ToArray()));
            return File(outPutFile, "text/xml", "LinkExport.xml");
        }

        /// <summary>
        /// Imports into the current user's links and redirects back to ManageMyLinks with the
        /// outcome message.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> ImportMyLinks(Guid? selectedLinkId)
        {
            return await ImportLinks(selectedLinkId, "ManageMyLinks");
        }

        /// <summary>
        /// Imports into the sidebar menu and redirects back to ManageSidebarMenu with the outcome
        /// message.
        /// </summary>
        [HttpPost]
        public async Task<ActionResult> ImportMenuConfiguration(Guid? selectedLinkId)
        {
            return await ImportLinks(selectedLinkId, "ManageSidebarMenu");
        }

        /// <summary>
        /// Reads an uploaded XML file of LinkMessage[] and hands it to LinkActions.ImportLinks,
        /// then redirects to returnActionName. Every outcome is reported through
        /// TempData["TypeMsg"] ("error" or "success") and TempData["Msg"], which survive the
        /// redirect so the target page can show them.
        /// </summary>
        private async Task<ActionResult> ImportLinks(Guid? selectedLinkId, string returnActionName)
        {
            try
            {
                HttpRequestBase request = HttpContext.Request;

                if (request.Files != null)
                {
                    LinkMessage[] links;

                    // Only the first uploaded file is read.
                    using (StreamReader reader = new StreamReader(request.Files[0].InputStream))
                    {
                        try
                        {
                            // A deserialization failure is handled here with the exception's own
                            // text, so malformed XML never reaches the outer catches and their
                            // generic FileFormatError message.
                            links = SerializationUtility.XmlToObject<LinkMessage[]>(reader.ReadToEnd());
                        }
                        catch (Exception ex)
                        {
                            TempData["TypeMsg"] = "error";
                            TempData["Msg"] = ex.Message;

                            // Returning inside the using block still disposes the reader before
                            // the redirect is sent.
                            return Redirect(Url.Action(returnActionName));
                        }
                    }

                    // A null selection becomes Guid.Empty, which is what LinkActions.ImportLinks
                    // receives for that case.
                    if (selectedLinkId == null || !selectedLinkId.HasValue)
                        selectedLinkId = Guid.Empty;

                    await LinkActions.ImportLinks(links, selectedLinkId.Value);

                }
            }
            catch (FunctionalException e)
            {
                // FunctionalException carries a user-facing message from the import, so it is
                // shown as is.
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = e.Message;
                return Redirect(Url.Action(returnActionName));
            }
            catch (Exception)
            {
                // Any other failure, including a problem reaching the uploaded file, is reported
                // with the generic FileFormatError text.
                TempData["TypeMsg"] = "error";
                TempData["Msg"] = Resources.FileFormatError;
                return Redirect(Url.Action(returnActionName));
            }

            // Reached after a successful import, and also when request.Files is null, in which
            // case nothing was imported.
            TempData["TypeMsg"] = "success";
            TempData["Msg"] = Resources.ItemsImportedCorrectly;
            return Redirect(Url.Action(returnActionName));
        }

        /// <summary>
        /// Lists the system columns available for a view type as dictionaries with ColumnId,
        /// ColumnType, ColumnListItemType, Description and Name. When dataType is null or empty
        /// every column is returned; otherwise only columns whose inner type equals dataType with
        /// "System." removed. For example, dataType "System.Guid" keeps the columns whose inner
        /// type is "Guid".
        /// </summary>
        public async Task<ContentResult> GetSystemColumns(ViewType viewType, bool onlyFilters, bool includeMultivalued,
            string dataType)
        {
            List<Dictionary<string, object>> resultList = new List<Dictionary<string, object>>();

            // ViewType.None falls back to the Summary column set.
            if (viewType == ViewType.None)
            {
                viewType = ViewType.Summary;
            }

            List<ListColumnType> columnTypesList =
                PackageActions.GetColumnTypes(viewType, onlyFilters, includeMultivalued);

            foreach (ListColumnType columnType in columnTypesList)
            {
                // Each column's type is resolved one at a time through GetColumnInnerType; for
                // system columns this goes through ListColumnHelper and
                // PackageActions.GetDomainDataType.
                string columnDataType = await GetColumnInnerType(columnType.ToString());

                if ((String.IsNullOrEmpty(dataType) || columnDataType == dataType.Replace("System.", "")))
                {
                    Dictionary<string, object> column = new Dictionary<string, object>()
                    {
                        {"ColumnId", columnType.ToString()},
                        {"ColumnType", columnDataType},
                        {"ColumnListItemType", PackageActions.GetColumnListItemType(columnType).ToString()},
                        {"Description", ""},
                        {"Name", WebUtilities.GetTranslatedMessage(columnType.ToString())},
                    };

                    resultList.Add(column);
                }
            }

            // ColumnListItemType is stored as a string, so it is parsed back into ViewType to sort
            // by the enum's order, then by the translated name; every ColumnListItemType string
            // must therefore be a ViewType member name, or Enum.Parse throws.
            resultList = resultList
                .OrderBy(c => (ViewType) Enum.Parse(typeof(ViewType), ((string) c["ColumnListItemType"])))
                .ThenBy((c => c["Name"])).ToList();

            return
                Content(JsonHelper.SerializeObjectWithoutCamel(resultList).ToString(), "application/json");
        }

        /// <summary>
        /// Lists the application data columns of a package branch, filtered by dataType inside
        /// GetTemplateDataWholeBranch, as the same dictionary shape GetSystemColumns returns but
        /// without ColumnListItemType.
        /// </summary>
        public async Task<ContentResult> GetApplicationDataColumns(Guid packageId, string dataType)
        {
            List<Dictionary<string, object>> resultList = new List<Dictionary<string, object>>();

            // Sorting the DataView and copying it with ToTable gives a table whose rows are
            // already ordered by name, so the loop below emits columns alphabetically.
            DataView dataView = (await PackageActions.GetTemplateDataWholeBranch(packageId, dataType)).DefaultView;
            dataView.Sort = "Name asc";
            DataTable table = dataView.ToTable();

            // The enum member name plus an underscore prefixes each row ID, giving ids of the form
            // ProcessApplicationDataColumn_ followed by the row's ID.
            string columnIdPrefix = ListColumnType.ProcessApplicationDataColumn.ToString() + "_";
            foreach (DataRow row in table.Rows)
            {
                Dictionary<string, object> applicationDataColumn = new Dictionary<string, object>();
                applicationDataColumn.Add("ColumnId", columnIdPrefix + row["ID"]);
                applicationDataColumn.Add("ColumnType", row["DataType"].ToString());
                applicationDataColumn.Add("Description", row["Description"].ToString());
                applicationDataColumn.Add("Name", row["Name"].ToString());

                resultList.Add(applicationDataColumn);
            }

            return
                Content(JsonHelper.SerializeObjectWithoutCamel(resultList).ToString(), "application/json");
        }

        /// <summary>
        /// Lists the template roles of a package branch as columns, sorted by name in the same way
        /// as application data columns.
        /// </summary>
        public async Task<ContentResult> GetTemplateRoleColumns(Guid packageId)
        {
            List<Dictionary<string, object>> resultList = new List<Dictionary<string, object>>();

            DataView dataView = (await PackageActions.GetTemplateRolesWholeBranch(packageId)).DefaultView;
            dataView.Sort = "Name asc";
            DataTable table = dataView.ToTable();

            // Ids take the form ProcessTemplateRoleColumn_ followed by the row ID.
            string columnIdPrefix = ListColumnType.ProcessTemplateRoleColumn.ToString() + "_";
            foreach (DataRow row in table.Rows)
            {
                Dictionary<string, object> applicationDataColumn = new Dictionary<string, object>();
                applicationDataColumn.Add("ColumnId", columnIdPrefix + row["ID"]);
                // Fixed to "Guid", the same string GetColumnInnerType returns for template role
                // columns, so filters on either path agree.
                applicationDataColumn.Add("ColumnType", "Guid");
                applicationDataColumn.Add("Description", row["Description"].ToString());
                applicationDataColumn.Add("Name", row["Name"].ToString());

                resultList.Add(applicationDataColumn);
            }

            return
                Content(JsonHelper.SerializeObjectWithoutCamel(resultList).ToString(), "application/json");
        }

        /// <summary>
        /// Takes a JSON array of column ids as a string and returns {"innerTypes": [...]} in the
        /// same order. For example, ["A","B"] yields two entries, the first for A and the second
        /// for B; each lookup is awaited in turn.
        /// </summary>
        public async Task<ContentResult> GetColumnInnerTypeJson(string columnIds)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            List<String> columnList = (List<String>) serializer.Deserialize(columnIds, typeof(List<String>));

            List<String> innerTypes = new List<string>();
            foreach (string columnId in columnList)
            {
                innerTypes.Add(await GetColumnInnerType(columnId));
            }

            var result = new Dictionary<string, List<string>>();
            result.Add("innerTypes", innerTypes);

            return Content(JsonHelper.SerializeObjectWithoutCamel(result).ToString(), "application/json");
        }

        /// <summary>
        /// Resolves a column id to the name of its DomainDataType. Application data columns ask
        /// PackageActions for the data item's render info using ItemId, which must then have a
        /// value; template role columns are always Guid; anything else is mapped through its system
        /// column type. String is only the starting value, since every branch assigns its own.
        /// </summary>
        public async Task<string> GetColumnInnerType(string columnId)
        {
            ListColumnInfo columnInfo = new ListColumnInfo(columnId);

            DomainDataType columnDataType = DomainDataType.String;
            
            if (columnInfo.IsApplicationData)
            {
                Qframework.Web.Mvc.Models.SimpleInteractionItemModel processData = await PackageActions.GetTemplateDataRenderInfo(columnInfo.ItemId.Value);
                columnDataType = processData.DataType;
            }
            else if (columnInfo.IsTemplateRole)
            {
                columnDataType = DomainDataType.Guid;
            }
            else
            {
                SystemColumnType systemColumnType = ListColumnHelper.GetSystemColumnType(columnInfo.ColumnType);
                columnDataType = PackageActions.GetDomainDataType(systemColumnType);
            }

            return columnDataType.ToString();
        }

        /// <summary>
        /// Maps the KPI type to a ViewType and reuses GetSystemColumns, so the same filtering and
        /// sorting apply.
        /// </summary>
        public async Task<ContentResult> GetKpiSystemColumns(KpiType itemType, bool onlyFilters, bool includeMultivalued,
            string dataType)
        {
            ViewType viewType = PackageActions.GetListType(itemType);

            return await GetSystemColumns(viewType, onlyFilters, includeMultivalued, dataType);
        }

        /// <summary>
        /// Returns the package's application data columns through GetApplicationDataColumns; the
        /// KPI type does not change the result.
        /// </summary>
        public async Task<ContentResult> GetKpiDataApplicationColumns(KpiType itemType, Guid packageId, string dataType)
        {
            PackageActions.GetListType(itemType);

            return await GetApplicationDataColumns(packageId, dataType);
        }

        /// <summary>
        /// Returns the package's template role columns through GetTemplateRoleColumns; the KPI type
        /// does not change the result.
        /// </summary>
        public async Task<ContentResult> GetKpiTemplateRoleColumns(KpiType itemType, Guid packageId)
        {
            PackageActions.GetListType(itemType);

            return await GetTemplateRoleColumns(packageId);
        }

        /// <summary>
        /// Chart counterpart of GetKpiSystemColumns: the chart type picks the ViewType and
        /// GetSystemColumns does the rest.
        /// </summary>
        public async Task<ContentResult> GetChartSystemColumns(ChartType itemType, bool onlyFilters,
            bool includeMultivalued, string dataType)
        {
            ViewType viewType = PackageActions.GetListType(itemType);

            return await GetSystemColumns(viewType, onlyFilters, includeMultivalued, dataType);
        }

        /// <summary>
        /// Chart counterpart of GetKpiDataApplicationColumns; the result depends only on packageId
        /// and dataType.
        /// </summary>
        public async Task<ContentResult> GetChartDataApplicationColumns(ChartType itemType, Guid packageId,
            string dataType)
        {
            PackageActions.GetListType(itemType);

            return await GetApplicationDataColumns(packageId, dataType);
        }

        /// <summary>
        /// Chart counterpart of GetKpiTemplateRoleColumns; the result depends only on packageId.
        /// </summary>
        public async Task<ContentResult> GetChartTemplateRoleColumns(ChartType itemType, Guid packageId)
        {
            PackageActions.GetListType(itemType);

            return await GetTemplateRoleColumns(packageId);
        }

        /// <summary>
        /// Renders the package security page; without an id the root package is used. The model
        /// pairs the package id with its name, and ViewBag.Operations carries the list of security
        /// operations the view lays out.
        /// </summary>
        public async Task<ActionResult> ManagePackageSettings(Guid? packageId)
        {
            if (packageId == null)
                packageId = CommonsHelper.GetRootPackageId();

            var package = (await PackageActions.GetSimplePackageItemAsync(packageId.Value));

            KeyValuePair<Guid, String> viewModel = new KeyValuePair<Guid, string>(packageId.Value, package.Name);
            ViewBag.Operations = SecurityActions.GetSecurityWebOperations();

            return View(viewModel);
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetPackageSettings(Guid packageId)
        {
            // Returns the package's roles with their allowed operations, wrapped as an OK
            // JsonResultViewModel.
            List<Qframework.Web.Mvc.Models.SecurityRoleModel> result = await SecurityActions.GetPackageSettings(packageId);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                        {Result = JsonResultType.OK, Data = result}).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> UpdatePackageSettings(Guid packageId, List<Qframework.Web.Mvc.Models.SecurityRoleModel> roles)
        {
            // Roles pass through TickedOperations first, so a role whose boxes are all unticked is
            // saved with no operations.
            await SecurityActions.UpdatePackageSettings(packageId, TickedOperations(roles));

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                        {Result = JsonResultType.OK}).ToString(), "application/json");
        }

        /// <summary>
        /// The role form (_RoleSettings) posts every operation's fields and an Index for each ticked box: a role with
        /// no box ticked posts no Index, which the binder reads as all its fields in order, so it is given none.
        /// </summary>
        private List<Qframework.Web.Mvc.Models.SecurityRoleModel> TickedOperations(List<Qframework.Web.Mvc.Models.SecurityRoleModel> roles)
        {
            // The ?? 0 bound makes a null list skip the loop and come back as null. A role is
            // cleared only when its form fields were posted (operation 0 is present) but no Index
            // key was: for example, roles[2].SecurityOperationsAllowed[0].Operation present with
            // roles[2].SecurityOperationsAllowed.Index absent empties role 2's list.
            for (int r = 0; r < (roles?.Count ?? 0); r++)
                if (Request.Form["roles[" + r + "].SecurityOperationsAllowed[0].Operation"] != null && Request.Form["roles[" + r + "].SecurityOperationsAllowed.Index"] == null)
                    roles[r].SecurityOperationsAllowed.Clear();
            return roles;
        }

        /// <summary>
        /// Renders the tool settings page only for sessions holding ToolOperation.EditSettings;
        /// otherwise NotAuthorizedException is thrown with the operation's translated name.
        /// </summary>
        public ActionResult ManageToolSettings()
        {
            if (!SessionManager.ContainsToolOperation(ToolOperation.EditSettings))
            {
                throw new NotAuthorizedException(string.Format(Fennorix.Web.Mvc.Site.Properties.Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(ToolOperation.EditSettings, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            return View();
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetToolSettings()
        {
            // The same EditSettings session check guards reading the tool-wide role settings.
            if (!SessionManager.ContainsToolOperation(ToolOperation.EditSettings))
            {
                throw new NotAuthorizedException(string.Format(Fennorix.Web.Mvc.Site.Properties.Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(PackageOperation.ManageSecurity, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            List<Qframework.Web.Mvc.Models.SecurityRoleModel> result = await SecurityActions.GetToolSettings();

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK, Data = result }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> UpdateToolSettings(List<Qframework.Web.Mvc.Models.SecurityRoleModel> roles)
        {
            if (!SessionManager.ContainsToolOperation(ToolOperation.EditSettings))
            {
                throw new NotAuthorizedException(string.Format(Fennorix.Web.Mvc.Site.Properties.Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(PackageOperation.ManageSecurity, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Posted roles go through TickedOperations, as for package settings, before the
            // tool-wide settings are saved.
            await SecurityActions.UpdateToolSettings(TickedOperations(roles));

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        /// <summary>
        /// Answers whether the user may perform the operation tied to the item type on the package.
        /// The result comes back as a boolean in Data; an unsupported item type returns an Error
        /// result with no Data instead of throwing.
        /// </summary>
        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> UserCanManage(Guid packageId, ItemType itemType)
        {
            PackageOperation operationCheck;

            // Each item type maps to one operation; for example, ItemType.Dashboard is checked
            // against PackageOperation.ViewDashboard and ItemType.PackageView against
            // ManageListView.
            switch (itemType)
            {
                case ItemType.Chart:
                    operationCheck = PackageOperation.ViewChart;
                    break;
                case ItemType.PackageView:
                    operationCheck = PackageOperation.ManageListView;
                    break;
                case ItemType.KPI:
                    operationCheck = PackageOperation.ViewKpi;
                    break;
                case ItemType.Dashboard:
                    operationCheck = PackageOperation.ViewDashboard;
                    break;
                default :
                    return
                        Content(
                            JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                                {Result = JsonResultType.Error}).ToString(), "application/json");
            }

            bool result = await PackageActions.IsOperationAllowedAsync(operationCheck, packageId);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                        {Result = JsonResultType.OK, Data = result}).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public ContentResult SetMyDefaultPage()
        {
            // The page the user is on is taken from the Referer header. rootUrl is the scheme,
            // host and port plus the generated URL for Home/Index.
            String rootUrl = Request.UrlReferrer.GetLeftPart(UriPartial.Authority) +
                             Url.Action("Index", "Home", new { id = "" });
            String path = Request.UrlReferrer.AbsoluteUri.Replace(rootUrl, "");

            // The current default page is loaded and only UrlMVC is changed, so its other fields
            // are kept when it is saved back.
            var homePageInfo = HomePageInfo.GetDefaultPage();
            homePageInfo.UrlMVC = "~/" + path;
            HomePageInfo.SetDefaultPage(homePageInfo);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public ContentResult SetCollapsedSidebarPreference(bool collapsed)
        {
            // Stores the user's choice of a collapsed or expanded sidebar.
            HomePageInfo.SetCollapsedSidebarPreference(collapsed);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public ContentResult ResetMyDefaultPage()
        {
            // Saving a fresh HomePageInfo replaces every field of the stored default page, not
            // just the URL.
            HomePageInfo.SetDefaultPage(new HomePageInfo());

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public ContentResult AddToMyFavorites(LinkItem link)
        {
            // The server assigns a new id, replacing any id the client sent; the link is returned
            // so the client learns the id that RemoveFavorite expects.
            link.Id = Guid.NewGuid();

            FavoriteLinks.Add(link);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK, Data = link }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public ContentResult RemoveFavorite(Guid id)
        {
            // Removes the favorite by the id AddToMyFavorites assigned.
            FavoriteLinks.Remove(id);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]

        public async Task<ContentResult> AddPushNotificationSubscription(NotificationSubscriptionModel notificationSubscription)
        {
            // The operating system is derived from the request's user agent and IsActive is forced
            // to true, overriding whatever the client posted for either field.
            notificationSubscription.OperativeSystem = NotificationHelper.GetOperativeSystem(Request.UserAgent);
            notificationSubscription.IsActive = true;
            await NotificationActions.AddPushNotificationSubscription(notificationSubscription);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetFirebaseConfiguration()
        {
            // Returns the Firebase configuration as Data for the client to use when subscribing.
            var firebaseConfiguration = await NotificationActions.GetFirebaseConfigurationAsync();

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK, Data = firebaseConfiguration }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> SetPushNotificationPreference(PushNotificationPreference pushNotificationPreference)
        {
            // The preference is stored before any cleanup, so it is already saved even if deleting
            // subscriptions fails.
            PushNotificationPreferences.SetPushNotificationPreference(pushNotificationPreference);

            // Turning browser push notifications off also deletes the user's notification
            // subscriptions.
            if (pushNotificationPreference == PushNotificationPreference.BrowserPushNotificationsDisabled)
            {
                await NotificationActions.DeleteNotificationSubscriptions();
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public async Task<ContentResult> GetPushNotificationPreference()
        {
            // Stays the empty string when there is no Firebase configuration; otherwise it is the
            // stored preference's enum name.
            string pushNotificationPreference = "";

            if (await NotificationActions.GetFirebaseConfigurationAsync() != null)
            {
                pushNotificationPreference = PushNotificationPreferences.GetPushNotificationPreference().ToString();
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK, Data = pushNotificationPreference }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpPost]
        public async Task<ContentResult> DeactivateNotificationSubscription(string subscriptionToken)
        {
            // Deactivates the subscription identified by the client's token.
            await NotificationActions.DeactivateNotificationSubscription(subscriptionToken);

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK }).ToString(), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public ContentResult GetTimeZones()
        {
            List<SelectListItem> timeZoneList = new List<SelectListItem>();
            // Zones are ordered by their whole-hour UTC offset, adding one hour when the zone is
            // in daylight saving time now. For example, a zone with base offset +1 that is in
            // summer time sorts with the +2 zones; OrderBy is stable, so zones with equal keys
            // keep their GetSystemTimeZones order.
            var timeZones = TimeZoneInfo.GetSystemTimeZones().OrderBy(timeZoneInfo => timeZoneInfo.IsDaylightSavingTime(TimestampFactory.Instance.Now) ? timeZoneInfo.BaseUtcOffset.Hours + 1 : timeZoneInfo.BaseUtcOffset.Hours);

            foreach (TimeZoneInfo timeZoneInfo in timeZones)
            {
                string timeZoneName = TimeZoneHelper.GetTimeZoneName(timeZoneInfo);

                // Each option shows the helper's display name and posts the Windows time zone id
                // as its value.
                timeZoneList.Add(new SelectListItem
                {
                    Text = timeZoneName,
                    Value = timeZoneInfo.Id
                });
            }

            return
                Content(
                    JsonHelper.SerializeObjectWithoutCamel(new JsonResultViewModel()
                    { Result = JsonResultType.OK, Data = timeZoneList.ToList() }).ToString(), "application/json");
        }

        [JsonErrorHandler] [HttpPost]
        public ActionResult SaveTimeZonePreference(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
        {
            // Clients may send an IANA zone name; it is converted to the Windows id before
            // storing, e.g. "America/New_York" becomes "Eastern Standard Time".
            if (timeZonePreferenceConfiguration.IanaFormat)
            {
                timeZonePreferenceConfiguration.Timezone = TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
            }

            UserTimeZoneInfo.SetTimeZonePreference(timeZonePreferenceConfiguration.Timezone);

            // The stored zone is echoed back in the same shape GetTimeZoneById returns.
            return CreateTimeZoneReturnObject(timeZonePreferenceConfiguration.Timezone);
        }

        [JsonErrorHandler]
        [ValidateInput(false)]
        [HttpGet]
        public ContentResult GetTimeZoneById(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
        {
            // Same IANA-to-Windows conversion as SaveTimeZonePreference, but nothing is stored; it
            // only looks the zone up.
            if (timeZonePreferenceConfiguration.IanaFormat)
            {
                timeZonePreferenceConfiguration.Timezone = TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
            }

            return CreateTimeZoneReturnObject(timeZonePreferenceConfiguration.Timezone);
        }

        private ContentResult CreateTimeZoneReturnObject(string timezone)
        {
            // Wraps the helper's zone object in a TimeZone property, serialized through
            // ControllersHelper as an OK result.
            var result = new { TimeZone = TimeZoneHelper.GetTimeZoneById(timezone) };

            return Content(ControllersHelper.SerializeOkJson(this, result), "application/json");
        }

        [JsonErrorHandler]
        [HttpGet]
        public ContentResult GetFennorixSessionBaseInfo()
        {
            // Gathers the client-visible parts of the current session into one object for scripts.
            var sessionInfo = new FennorixSessionBaseInfo()
            {
                UserEmail = SessionManager.SessionInformation.UserEmail,
                UserName = SessionManager.SessionInformation.UserName,
                TenantId = SessionManager.SessionInformation.TenantId,
                AuthorizedTools = SessionManager.SessionInformation.AuthorizedTools,
                Theme = SessionManager.SessionInformation.Theme,
                UseGravatarForProfilePicture = SessionManager.SessionInformation.UseGravatarForProfilePicture,
                UserId = SessionManager.SessionInformation.UserId,
                TimeZoneName = SessionManager.ExistsSession() ? LocalizeDateTimeZoneHelper.GetCurrentTimeZoneName() : TimeZoneInfo.Local.Id,
                CreationTime = TimestampFactory.Instance.Now.Ticks,
                SessionUserCookieName = SystemWebCookieManager.GetCookieName("SessionUser"),
            };

            return Content(ControllersHelper.SerializeOkJson(this, sessionInfo), "application/json");
        }
    }
}
