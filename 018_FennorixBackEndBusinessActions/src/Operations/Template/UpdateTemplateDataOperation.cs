using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.TemplateData;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Operations.Template
{
	/// <summary>
	/// Operation to update template data.
	/// </summary>
	public class UpdateTemplateDataOperation : PackageOperationBase
	{
		private List<CreateUpdateTemplateDataRequest> templateData = new List<CreateUpdateTemplateDataRequest>();

		/// <summary>
		/// Obtains and stablishes the input data for the operation.
		/// </summary>
		public List<CreateUpdateTemplateDataRequest> TemplateData {
			get { return templateData; }
			set { templateData = value; }
		}

		/// <inheritdoc />
		public override bool Notify => true;

		/// <summary>
		/// Applies the operation to the template version received as parameter. 
		/// </summary>
		/// <param name="package">Template wrapped in a package request response. 
		/// If the package does not contain a template, the operation does nothing.</param>
		public override void Apply (PackageRequestResponse package) {
			// Items are applied in list order; a missing row stops the loop, leaving earlier items
			// already changed in the package.
			foreach (var data in TemplateData) {
				Update(package, data);
			}
		}
		
		/// <summary>
		/// Obtains the changes in the operation.
		/// </summary>
		/// <returns>List of notifications with all changes.</returns>
		public override List<PackageOperationNotificationDto> GetNotifications() {
			// Notifications come from the request, not the updated rows, so a null name is
			// reported as null even though the row stores an empty string.
			return TemplateData.ConvertAll<PackageOperationNotificationDto>(data => new UpdateTemplateDataNotificationDto {
				Id = data.Id,
				Name = data.Name,
				DomainId = data.DataDomainId,
				DomainName = data.DataDomainName
			});
		}
		
		/// <summary>
		/// Updates the template info.
		/// </summary>
		/// <param name="package">Template package.</param>
		/// <param name="info">Request with information to update the template.</param>
		private void Update(PackageRequestResponse package, CreateUpdateTemplateDataRequest info) {
			// Row ids are stored as strings, so the request id is compared through ToString.
			var dataRow = package.TemplateData.TemplateData
				.FirstOrDefault(row => row.Id == info.Id.ToString());

			// Unlike the graph operation, an unknown data id is an error rather than a silent
			// skip.
			if (dataRow == null)
				throw new ObjectNotFoundException();

			dataRow.IsArray = info.IsArray;
			// Null text fields are stored as empty strings, so a request cannot leave a field
			// unchanged by sending null.
			dataRow.Name = info.Name ?? string.Empty;
			dataRow.Description = info.Description ?? string.Empty;
			dataRow.DefaultValueForNewInstance = info.DefaultValueForNewInstance ?? string.Empty;
			dataRow.DomainId = info.DataDomainId.ToString();
			dataRow.GroupName = info.GroupName ?? string.Empty;
			dataRow.LineBlock = info.LineBlock ?? string.Empty;
			dataRow.Label = info.Label ?? string.Empty;
			dataRow.TabOrder = info.TabOrder;
			dataRow.ToolTip = info.ToolTip ?? string.Empty;
			dataRow.DomainName = info.DataDomainName ?? string.Empty;

			// Default values and parameters are replaced, not merged, after the row's own fields
			// are set.
			Update(package, dataRow, info.DefaultValues);
			Update(package, dataRow, info.Parameters);
		}

		/// <summary>
		/// Internal method to update the template data.
		/// </summary>
		/// <param name="package">Template package.</param>
		/// <param name="data">Template.</param>
		/// <param name="defaultValues">List of default values.</param>
		private void Update(PackageRequestResponse package, TemplateDataMessage.TemplateDataRow data, List<Qframework.BusinessLayer.Messages.Interaction.DataInstanceMessage> defaultValues) {
			// Existing value rows are removed before the new ones are added; an empty list clears
			// all defaults.
			foreach (TemplateDataMessage.ValueRow value in data.GetValueRows()) {
				package.TemplateData.Value.RemoveValueRow(value);
			}
			foreach (var value in defaultValues) {
				package.TemplateData.Value.AddValueRow(value.Instance, value.Value ?? string.Empty, data);
			}
		}

		/// <summary>
		/// Internal method to update the template parameters.
		/// </summary>
		/// <param name="package">Template package.</param>
		/// <param name="data">Template.</param>
		/// <param name="parameters">List of parameters.</param>
		private void Update(PackageRequestResponse package, TemplateDataMessage.TemplateDataRow data, List<TemplateDataParameterMessage> parameters) {
			// Existing dependency rows are removed first, so an empty parameter list clears every
			// parameter of this data.
			foreach (TemplateDataMessage.DependenciesRow dependency in data.GetDependenciesRows()) {
				package.TemplateData.Dependencies.RemoveDependenciesRow(dependency);
			}

			foreach (var parameter in parameters) {
				package.TemplateData.Dependencies.AddDependenciesRow(
					parameter.Name,
					parameter.Direction.ToString(),
					parameter.DataId.ToString(),
					data);
			}
		}
	}
}
