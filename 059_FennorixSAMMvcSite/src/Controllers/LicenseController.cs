/*
 * Serves the license screens as partial popups and JSON endpoints, each delegating data work to
 * LicenseActions. The viewer and history actions build panel models rendered through the shared
 * "CommonPopupPanel" view. Uploading reads the posted file as text, stores it, then reloads the
 * stored license by its new id to return one table row. The Add permission both guards the upload
 * and decides whether the viewer offers editing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Fennorix.SAM.Mvc.Site.Helpers;
using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels.Licenses;
using Fennorix.SAM.Mvc.Site.ViewModels.Popups;
using Fennorix.SAM.Mvc.Site.ViewModels.Popups.Licenses;
using Fennorix.SAM.Mvc.SessionManagement;
using Fennorix.Mvc.Mvc.Layout.Forms;
using Fennorix.Mvc.Mvc.Layout.Panels;
using Fennorix.Mvc.Mvc.UX.Buttons;
using Fennorix.Mvc.Mvc.UX.Combos;
using Fennorix.SAM.Mvc.Site.ViewModels.Layout;
using Fennorix.SAM.Mvc.Site.ViewModels.Panels.Manage;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Handlers;
using Qframework.Common.Extensions;
using Qframework.Web.Shared.Resources.Script;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common.Exceptions;

namespace Fennorix.SAM.Mvc.Site.Controllers
{
	public class LicenseController : SAMController
	{
		[ToolOperationAuthorize(ToolOperation.View)]
		public async Task<ActionResult> ShowLicenseViewer()
		{
			LicenseListModel licenses = await LicenseActions.GetLicenses();

			// Users without Add still see the list; the panel is only switched to read-only mode.
			bool hasAddLicenseOperation = SessionManager.ContainsToolOperation(ToolOperation.Add); 

			var licenseViewerPanel = new LicenseListPanel(licenses);
			if (!hasAddLicenseOperation)
				licenseViewerPanel.SetReadOnlyMode();

			return PartialView("CommonPopupPanel", licenseViewerPanel);
		}

		#region AddLicense

		[ToolOperationAuthorize(ToolOperation.View, ToolOperation.Add)]
		[HttpPost]
		[JsonErrorHandler(IsGet = false)]
		public async Task<ContentResult> AddLicense(HttpPostedFileBase licenseFile)
		{
			// A missing upload fails before any stream is opened, raising a functional error
			// carrying the InvalidFile resource text.
			if (licenseFile == null)
				throw new FunctionalException(Resources.InvalidFile);

			string licenseJson;

			using (var streamReader = new StreamReader(licenseFile.InputStream))
			{
				// The whole file is read as one string and passed unchanged to AddLicense as
				// license JSON.
				licenseJson = await streamReader.ReadToEndAsync();
			}

			Guid licenseId = await LicenseActions.AddLicense(licenseJson);

			// The license is reloaded by the returned id, so the row reflects what was stored,
			// including OrganizationName.
			LicenseModel model = await LicenseActions.GetLicense(licenseId);

			Dictionary<string, object> insertedData = LicenseViewerHelper.GetRowData(model, model.OrganizationName);

			// The client receives only the new row's data, not the full list.
			return Content(ControllersHelper.SerializeOkJson(this, insertedData), JsonContentType);
		}

		#endregion AddLicense

		#region ShowAllLicensesHistory

		/// <summary>
		/// History needs Edit as well as View, unlike the plain viewer, which needs View alone.
		/// </summary>
		[ToolOperationAuthorize(ToolOperation.View, ToolOperation.Edit)]
		public async Task<ActionResult> ShowAllLicensesHistory()
		{
			LicenseLogEntriesModel licensesLog = await LicenseActions.GetAllLicensesLog();
			var licenseViewerPanel = new LicenseHistoryPanel(licensesLog);
			return PartialView("CommonPopupPanel", licenseViewerPanel);
		}

		#endregion ShowAllLicensesHistory

		#region Monthly licesne

		[ToolOperationAuthorize(ToolOperation.View)]
		[JsonErrorHandler(IsGet = false)]
		public async Task<ContentResult> GetLicenseMonthlyStartDate()
		{
			// Nullable: when no start date exists, null is serialized into the OK response.
			DateTime? licenseMonthlyStartDate = await LicenseActions.GetLicenseMonthlyStartDate();
			return Content(ControllersHelper.SerializeOkJson(this, licenseMonthlyStartDate), JsonContentType);
		}

		#endregion Monthly licesne
	}
}
