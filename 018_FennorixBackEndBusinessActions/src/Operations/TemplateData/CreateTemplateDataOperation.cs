using System.Collections.Generic;

using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.TemplateData;

namespace Fennorix.BackEnd.BusinessActions.Operations.TemplateData
{
	/// <summary>
	/// Operation to create template data.
	/// </summary>
	public class CreateTemplateDataOperation : PackageOperationBase
	{
		/// <summary>
		/// Starts as an empty list, so Apply and GetNotifications do nothing rather than fail when
		/// no data is set.
		/// </summary>
		private List<CreateUpdateTemplateDataRequest> templateData = new List<CreateUpdateTemplateDataRequest>();

		/// <inheritdoc />
		public override bool Notify => true;

		/// <summary>
		/// Obtains and stablishes the template data request.
		/// </summary>
		public List<CreateUpdateTemplateDataRequest> TemplateData {
			get { return templateData; }
			set { templateData = value; }
		}

		/// <summary>
		/// Applies the operation to the template version received as parameter. 
		/// </summary>
		/// <param name="package">Template wrapped in a package request response. 
		/// If the package does not contain a template, the operation does nothing.</param>
		public override void Apply (PackageRequestResponse package) {
			foreach (var data in TemplateData) {
				Add(package, data);
			}
		}
		
		/// <summary>
		/// Obtains the changes in the operation.
		/// </summary>
		/// <returns>List of notifications with all changes.</returns>
		public override List<PackageOperationNotificationDto> GetNotifications() {
			return TemplateData.ConvertAll<PackageOperationNotificationDto>(data => new CreateTemplateDataNotificationDto {
				Id = data.Id,
				Name = data.Name,
				DomainId = data.DataDomainId,
				DomainName = data.DataDomainName
			});
		}

		/// <summary>
		/// Internal method to add the template info to the template package.
		/// </summary>
		/// <param name="package">Package with template.</param>
		/// <param name="info">Data to add.</param>
		private void Add(PackageRequestResponse package, CreateUpdateTemplateDataRequest info) {
			// Rows are added without checking whether the id already exists; the positional
			// arguments must follow the row's column order, with an empty string in the twelfth
			// slot.
			var newRow = package.TemplateData.TemplateData.AddTemplateDataRow(
				info.Id.ToString(),
				info.IsArray,
				info.Name ?? string.Empty,
				info.Description ?? string.Empty,
				info.DefaultValueForNewInstance ?? string.Empty,
				info.DataDomainId.ToString(),
				info.GroupName ?? string.Empty,
				info.LineBlock ?? string.Empty,
				info.Label ?? string.Empty,
				info.TabOrder,
				info.ToolTip ?? string.Empty,
				string.Empty,
				info.DataDomainName ?? string.Empty);

			// Value and dependency rows are linked to the new row, so they must be added after it
			// exists.
			foreach (var value in info.DefaultValues) {
				package.TemplateData.Value.AddValueRow(value.Instance, value.Value ?? string.Empty, newRow);
			}

			foreach (var parameter in info.Parameters) {
				package.TemplateData.Dependencies.AddDependenciesRow(
					parameter.Name,
					parameter.Direction.ToString(),
					parameter.DataId.ToString(),
					newRow);
			}
		}
	}
}
