/*
 * Exposes statistics queries (points usage, responded tasks, started flows, license usage and
 * installation type) as JSON content for tool users who hold the ViewTools operation. Every action
 * forwards its arguments to one lazily created StatisticsActions object bound to the controller's
 * SessionManager, awaits the result and wraps it with ControllersHelper.SerializeOkJson. Most
 * actions catch any exception and return a serialized error view model holding the exception
 * message as ordinary content. The two unfiltered points-usage actions have no catch, so their
 * exceptions leave the action.
 */
using System;
using System.Web.Mvc;
using System.Text;
using Qframework.Web.Mvc.Handlers;
using Fennorix.Common;
using Fennorix.BusinessLayer.Messages;
using Fennorix.SAM.Mvc.Site.Helpers.Handlers;
using Qframework.Web.Mvc;
using System.Threading.Tasks;


namespace Fennorix.SAM.Mvc.Site.Controllers
{
	/// <summary>
	/// Controller whose actions share one StatisticsActions instance per controller object, reached
	/// only through the StatisticsActions property.
	/// </summary>
	public class StatisticsController : SAMController
	{

		#region Actions

		/// <summary>
		/// Backing field for the lazy property below; it stays null until the first action runs.
		/// </summary>
		Fennorix.SAM.Mvc.Actions.StatisticsActions statisticsActions;
		
		/// <summary>
		/// Creates the StatisticsActions on first access and reuses it for later calls on the same
		/// controller instance.
		/// </summary>
		protected Fennorix.SAM.Mvc.Actions.StatisticsActions StatisticsActions
		{
			get
			{
                // The null-coalescing assignment builds the object only when the field is null,
                // passing the current SessionManager, and stores it so a second access returns the
                // same instance.
                return (this.statisticsActions = this.statisticsActions ?? new Fennorix.SAM.Mvc.Actions.StatisticsActions(this.SessionManager));
			}
		}
		
		#endregion
		
		#region Public methods
		
		/// <summary>
		/// Points usage for one tenant; aggregation and isCummulative are passed through unchanged
		/// and shape the series the StatisticsActions call returns.
		/// </summary>
		[ToolOperationAuthorize(ToolOperation.ViewTools)]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> GetTotalPointsUsageByTenant(Guid filterByTenantId,
                                                                     PointUsageAggregation aggregation,
                                                                     bool isCummulative)
		{
			// Any exception from the awaited call or from serialization is turned into an error
			// payload instead of escaping the action.
			try
			{
				var actionResult = await this.StatisticsActions.GetTotalPointsUsageByTenant(filterByTenantId,
                                                                                            aggregation,
                                                                                            isCummulative);
                // SerializeOkJson receives the controller itself along with the result, and the
                // resulting string is returned as the response body.
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
			}
			catch(Exception ex)
			{
                // The error payload is a JsonResultViewModel whose Result is Error and whose Data
                // wraps only ex.Message, so the exception type and stack trace are not included.
                var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
                {
                    Data = new MessageWrapper<string>(ex.Message),
                    Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
                }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                // The error string is returned through the same Content call as the success path,
                // so the caller tells failure apart by the Result field in the body.
                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
			}
		}

        /// <summary>
        /// Unfiltered counterpart of GetTotalPointsUsageByTenant; without a try/catch, an exception
        /// from the awaited call or serialization propagates out of this action.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> GetTotalPointsUsage(PointUsageAggregation aggregation,
                                                            bool isCummulative)
        {
            // Only the aggregation and cumulative flag are forwarded; no tenant id is supplied on
            // this path.
            var actionResult = await this.StatisticsActions.GetTotalPointsUsage(aggregation,
                                                                                isCummulative);
            return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
        }

		/// <summary>
		/// Template-level points usage for one tenant, following the same await, serialize and
		/// catch pattern as GetTotalPointsUsageByTenant.
		/// </summary>
		[ToolOperationAuthorize(ToolOperation.ViewTools)]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> GetTemplatePointsUsageByTenant(Guid filterByTenantId,
                                                                        PointUsageAggregation aggregation,
                                                                        bool isCummulative)
		{
			try
			{
				var actionResult = await this.StatisticsActions.GetTemplatePointsUsageByTenant(filterByTenantId,
                                                                                               aggregation,
                                                                                               isCummulative);
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
			}
			catch(Exception ex)
			{
				var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
																 {
                                                                     Data = new MessageWrapper<string>(ex.Message),
																	 Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
																 }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
			}
		}

        /// <summary>
        /// Unfiltered template points usage; like GetTotalPointsUsage it has no catch block, so
        /// errors are not converted into an error payload here.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> GetTemplatePointsUsage(PointUsageAggregation aggregation,
                                                               bool isCummulative)
        {
            var actionResult = await this.StatisticsActions.GetTemplatePointsUsage(aggregation,
                                                                                   isCummulative);
            return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
        }
        
		/// <summary>
		/// Responded tasks history for the given tenant id; the id is passed through as is, with no
		/// check for Guid.Empty in this method.
		/// </summary>
		[ToolOperationAuthorize(ToolOperation.ViewTools)]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> GetRespondedTasksHistoryByTenant(Guid filterByTenantId)
		{
			try
			{
				var actionResult = await this.StatisticsActions.GetRespondedTasksHistoryByTenant(filterByTenantId);
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
			}
			catch(Exception ex)
			{
                var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
                {
                    Data = new MessageWrapper<string>(ex.Message),
                    Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
                }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
			}
		}

        /// <summary>
        /// Responded tasks history without a tenant filter; failures are caught and serialized the
        /// same way as in the tenant variant.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> GetRespondedTasksHistory()
        {
            try
            {
                var actionResult = await this.StatisticsActions.GetRespondedTasksHistory();
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
            }
            catch(Exception ex)
            {
                var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
                {
                    Data = new MessageWrapper<string>(ex.Message),
                    Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
                }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
            }
        }

        /// <summary>
        /// Started flows history for one tenant, using the same error wrapping as the other
        /// tenant-filtered actions.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> GetStartedFlowsHistoryByTenant(Guid filterByTenantId)
		{
			try
			{
                var actionResult = await this.StatisticsActions.GetStartedFlowsHistoryByTenant(filterByTenantId);
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
			}
			catch(Exception ex)
			{
                var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
                {
                    Data = new MessageWrapper<string>(ex.Message),
                    Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
                }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
			}
		}

        /// <summary>
        /// Started flows history across all data the StatisticsActions call covers, with the shared
        /// catch-and-serialize error handling.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> GetStartedFlowsHistory()
        {
            try
            {
                var actionResult = await this.StatisticsActions.GetStartedFlowsHistory();
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
            }
            catch(Exception ex)
            {
                var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
                {
                    Data = new MessageWrapper<string>(ex.Message),
                    Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
                }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
            }
        }

        /// <summary>
        /// License usage summary for the given tenant; the result object is serialized as returned
        /// by StatisticsActions.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> GetLicenseUsageHistorySumUpByTenant(Guid filterByTenantId)
		{
			try
			{
                var actionResult = await this.StatisticsActions.GetLicenseUsageHistorySumUpByTenant(filterByTenantId);
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
			}
			catch(Exception ex)
			{
                var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
                {
                    Data = new MessageWrapper<string>(ex.Message),
                    Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
                }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
			}
		}

        /// <summary>
        /// License usage summary without a tenant filter, returning an error payload instead of
        /// throwing when the call fails.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> GetLicenseUsageHistorySumUp()
        {
            try
            {
                var actionResult = await this.StatisticsActions.GetLicenseUsageHistorySumUp();
                return base.Content(ControllersHelper.SerializeOkJson(this, actionResult), Encoding.UTF8.EncodingName);
            }
            catch(Exception ex)
            {
                var exceptionString = JsonHelper.SerializeObject(new Qframework.Web.Mvc.ViewModels.JsonResultViewModel()
                {
                    Data = new MessageWrapper<string>(ex.Message),
                    Result = Qframework.Web.Mvc.ViewModels.JsonResultType.Error
                }, Newtonsoft.Json.DateParseHandling.DateTime).ToString();

                return base.Content(exceptionString, Encoding.UTF8.EncodingName);
            }
        }

        /// <summary>
        /// Synchronous action that does not touch StatisticsActions; it reports whether the
        /// installation is a cloud one.
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.ViewTools)]
        [JsonErrorHandler(false)]
        public ActionResult GetIsCloudInstallation()
        {
            // The boolean comes from the InstallationManager singleton and is wrapped by
            // SerializeOkJson like the other results; no catch surrounds this call.
            return base.Content(ControllersHelper.SerializeOkJson(this, InstallationManager.Instance.IsCloudInstallation()), Encoding.UTF8.EncodingName);
        }

        #endregion
    }
}
