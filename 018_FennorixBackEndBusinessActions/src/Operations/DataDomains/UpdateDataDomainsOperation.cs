/*
 * Overwrites existing data domain rows in a package with the values from each update request, and
 * builds update notifications for them. Each request is matched to its row by comparing the row's
 * DomainId with the request id formatted by Guid.ToString. Every column is then reassigned the
 * same way the create operation fills a new row.
 */
using System.Linq;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.DataDomains;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.EventHub.Dtos.Package.Operations.Flows;
using Fennorix.EventHub.Dtos.Package.Operations.Groups;
using Fennorix.EventHub.Storage;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Operations.DataDomains
{
    public class UpdateDataDomainsOperation : DataDomainsOperationBase
    {
        public override void Apply(PackageRequestResponse package)
        {
            foreach (var dataDomain in DataDomains)
            {
                UpdateDataDomain(package, dataDomain);
            }
        }

        private void UpdateDataDomain(PackageRequestResponse package, CreateUpdateTemplateDataDomainRequest dataDomain)
        {
            // The match is a plain string comparison, so a row whose stored id uses another Guid
            // format, such as upper case or braces, is not found.
            var row = package.DataDomains.DataDomain.FirstOrDefault(r => r.DomainId == dataDomain.Id.ToString());
            if (row == null)
            {
                // A missing row throws, and by then the requests earlier in the list have already
                // been applied to their rows.
                throw new ObjectNotFoundException();
            }

            row.DomainId = dataDomain.Id.ToString();
            row.DataType = dataDomain.DataType.FullName;
            row.DomainType = dataDomain.ControlType.ToString();
            row.MinValue = dataDomain.MinValue;
            row.MaxValue = dataDomain.MaxValue;
            row.DataSourceType = dataDomain.DataSourceType.ToString();
            row.MaxLength = dataDomain.MaxLength;
            row.RequiresDataDescription = dataDomain.RequiresDataDescription;
            row.ConfigurationXml = dataDomain.ConfigurationXml?.OuterXml ?? string.Empty;
            row.DataSourceConfigurationXml = dataDomain.DataSourceConfiguration != null ? SerializationUtility.ObjectToXmlString(dataDomain.DataSourceConfiguration) : string.Empty;
            row.Name = dataDomain.Name;
            row.Description = dataDomain.Description ?? string.Empty;
        }

        protected override PackageOperationNotificationDto GetNotification(CreateUpdateTemplateDataDomainRequest domain)
        {
            // Built from the request alone, so it does not depend on Apply having run.
            var notification = new UpdateDataDomainNotificationDto
            {
                Id = domain.Id,
                Name = domain.Name,
                DataType = domain.DataType.FullName,
                ControlType = domain.ControlType,
                DomainItems = GetDomainItems(domain)
            };

            return notification;
        }
    }
}
