using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Helpers;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.Graph;
using StepNotificationDto = Fennorix.EventHub.Dtos.Package.Operations.Graph.StepNotificationDto;

namespace Fennorix.BackEnd.BusinessActions.Operations.Graph
{
	/// <summary>
	/// Operation to update graph (BPD graph and all the containing steps).
	/// </summary>
	public class UpdateGraphOperation : PackageOperationBase
	{
		private UpdateGraphRequest graphRequest;

		/// <summary>
		/// Obtain and stablish the input data for the graph operation.
		/// </summary>
		public UpdateGraphRequest GraphRequest {
			get { return graphRequest; }
			set { graphRequest = value; }
		}

		/// <inheritdoc />
		public override bool Notify => true;

		/// <summary>
		/// Applies the operation to the template version received as parameter. 
		/// </summary>
		/// <param name="package">Template wrapped in a package request response. 
		/// If the package does not contain a template, the operation does nothing.</param>
		public override void Apply(PackageRequestResponse package) {
			// Packages that are not template versions are ignored, so the same operation list can
			// be applied to any package type.
			TemplateVersionTempRequestResponse version = package as TemplateVersionTempRequestResponse;
			if (version == null) return;

			// The graph replaces the version's configuration, steps and connections wholesale;
			// steps not in the request are dropped, not merged.
			version.GraphicConfigurationXml = GraphRequest.GraphicConfigurationXml;
			version.Steps = GraphRequest.Steps;
			version.Connections = GraphRequest.Connections;

			// The existing document is reused when present; LoadXml replaces its whole content, so
			// no old nodes survive.
			if (version.GraphicXml == null) version.GraphicXml = new XmlDocument();
			version.GraphicXml.LoadXml(GraphRequest.GraphXml);
		}
		
		/// <summary>
		/// Internal method to retrieve the changes in the instance.
		/// </summary>
		/// <returns>List of specific notifications about the changes.</returns>
		public override List<PackageOperationNotificationDto> GetNotifications() {
			// One notification always carries the full step list, even when only connections or
			// layout changed.
			var notifications = new List<PackageOperationNotificationDto>();
			notifications.Add(new StepListUpdatedNotificationDto {
				Steps = GetSteps(GraphRequest)
			});
			return notifications;
		}

		/// <summary>
		/// Processes the information from the steps in the update graph request.
		/// </summary>
		/// <param name="request">Information about the graph request.</param>
		/// <returns>Information about the steps in the graph.</returns>
		private List<StepNotificationDto> GetSteps(UpdateGraphRequest request) {
			// Only user-interactive steps are reported; automatic steps never reach the
			// notification.
			return request.Steps
				.Where(InteractiveStepHelper.IsUserInteractive)
				.Select(step => new StepNotificationDto {
					Id = step.Id,
					Name = step.Name,
					StepType = InteractiveStepHelper.GetStepInteractiveType(step)
				}).ToList();
		}
	}
}
