/*
 * Action filter for guest endpoints that take a GuestToken. Before the action runs, it finds the
 * bound token among the action arguments and validates it. It then rebuilds a GuestTaskRequest
 * from the token and runs the guest package check, followed by the license check. The base is
 * always configured for Task requests of the Guest type.
 */
using Fennorix.Backend.API.Handlers;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;
using Fennorix.Common.Exceptions;
using Fennorix.Common.Security;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http.Controllers;
using System.Xml.XPath;
using Fennorix.Backend.API.Interfaces;

namespace Fennorix.Backend.API.Filters
{
	public class GuestTaskTokenValidationAttribute : FlowValidationAttribute, IWithLicenseAttribute
	{
		/// <summary>
		/// Starts as an empty array and is replaced by whichever constructor runs.
		/// </summary>
		public Fennorix.Common.LicenseItem[] ValidateOnUserBasedLicensing { get; } = new LicenseItem[0];
		public GuestTaskTokenValidationAttribute(Fennorix.Common.PackageOperation[] packageOperations,
				Fennorix.Common.PackageOperationsCondition packageOperationsCondition,
				LicenseItem[] validateOnUserBasedLicensing,
				int logLevel = 10)
				: base(packageOperations, PackageRequestType.Task, packageOperationsCondition, TaskRequestType.Guest, logLevel)
		{
			ValidateOnUserBasedLicensing = validateOnUserBasedLicensing;
		}

		/// <summary>
		/// Single-operation form: wraps the operation in an array and requires all operations via
		/// PackageOperationsCondition.All.
		/// </summary>
		public GuestTaskTokenValidationAttribute(PackageOperation packageOperation,
			LicenseItem[] validateOnUserBasedLicensing,
			int logLevel = 10)
			: this(new PackageOperation[] { packageOperation }, PackageOperationsCondition.All, validateOnUserBasedLicensing, logLevel)
		{
		}

		public override void OnActionExecuting(HttpActionContext actionContext)
		{
			// Takes the first GuestToken argument. Model binding, such as GuestTokenBinder, has
			// already run when action filters execute.
			var token = actionContext.ActionArguments.Values.Where(v => v is GuestToken).FirstOrDefault() as GuestToken;
			GuestTaskValidationHandler.ValidateToken(token, actionContext);
			var request = new GuestTaskRequest()
			{
				Email = token.Email,
				TenantId = token.TenantId,
				FlowId = token.FlowId,
				FlowStepId = token.FlowStepId,
				FlowStepToId = token.FlowStepToId
			};

			// The package check runs before the license check and receives
			// GuestRequestType.Public.
			GuestPackageValidatorHandler.OnActionExecuting(actionContext, request, packageOperations, packageOperationsCondition, Qframework.Common.GuestRequestType.Public);
			LicenseValidatorHandler.OnActionExecuting(actionContext, ValidateOnUserBasedLicensing);
		}
	}
}
