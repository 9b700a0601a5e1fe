/*
 * Adds new data domains to a package and builds notifications for them. Apply walks DataDomains
 * and appends one row per request to the package's data domain table, serializing the data source
 * configuration and copying the configuration XML as text. After each row is added, the request is
 * stamped with the package id, which GetNotification later copies. Apply must therefore run before
 * GetNotifications for the notifications to carry that id.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.EventHub.Dtos.Interface;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.DataDomains;
using Fennorix.EventHub.Dtos.Package.Operations.Flows;
using Fennorix.EventHub.Dtos.Package.Operations.Groups;
using Fennorix.EventHub.Storage;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Operations.DataDomains
{
    public class CreateDataDomainsOperation : DataDomainsOperationBase
    {
        public override void Apply(PackageRequestResponse package)
        {
            foreach (var dataDomain in DataDomains)
            {
                CreateDataDomain(package, dataDomain);
            }
        }

        public void CreateDataDomain(PackageRequestResponse package, CreateUpdateTemplateDataDomainRequest dataDomain)
        {
            var minValue = dataDomain.MinValue;
            var maxValue = dataDomain.MaxValue;
            // A null data source configuration is stored as an empty string, as are a null
            // configuration XML and a null description below, matching how the update operation
            // fills these columns.
            var sourceConfigXml = dataDomain.DataSourceConfiguration != null ? SerializationUtility.ObjectToXmlString(dataDomain.DataSourceConfiguration) : string.Empty;
            package.DataDomains.DataDomain.AddDataDomainRow(
                dataDomain.Id.ToString(),
                dataDomain.DataType.FullName,
                dataDomain.ControlType.ToString(),
                minValue,
                maxValue,
                dataDomain.DataSourceType.ToString(),
                dataDomain.MaxLength,
                dataDomain.RequiresDataDescription,
                dataDomain.ConfigurationXml?.OuterXml ?? string.Empty,
                sourceConfigXml,
                dataDomain.Name,
                dataDomain.Description ?? string.Empty);

            // Set only after the row is added, so if AddDataDomainRow throws, the request keeps
            // its earlier PackageId.
            dataDomain.PackageId = package.PackageId.ToString();
        }

        protected override PackageOperationNotificationDto GetNotification(CreateUpdateTemplateDataDomainRequest domain)
        {
            var notification = new CreateDataDomainNotificationDto
            {
                Id = domain.Id,
                Name = domain.Name,
                DataType = domain.DataType.FullName,
                ControlType = domain.ControlType,
                DomainItems = GetDomainItems(domain)
            };
            notification.PackageId = domain.PackageId;

            return notification;
        }
    }
}
