/*
 * Serves as the shared base for the create and update data domain operations. It holds the request
 * list, always reports that it notifies, and turns each request into one notification through the
 * abstract GetNotification that each subclass supplies.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.DataSource.Configuration;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.DataDomains;
using Qframework.Common;

namespace Fennorix.BackEnd.BusinessActions.Operations.DataDomains
{
    public abstract class DataDomainsOperationBase : PackageOperationBase
    {
        public List<CreateUpdateTemplateDataDomainRequest> DataDomains { get; set; }

        public override bool Notify => true;

        public override List<PackageOperationNotificationDto> GetNotifications()
        {
            return DataDomains.ConvertAll(GetNotification);
        }

        protected abstract PackageOperationNotificationDto GetNotification(CreateUpdateTemplateDataDomainRequest domain);

        protected List<DomainItemDto> GetDomainItems(CreateUpdateTemplateDataDomainRequest domain)
        {
            var items = new List<DomainItemDto>();

            // Domain items are produced only for DomainList sources whose configuration is a
            // ListDataSourceConfig. Every other case returns an empty list, never null.
            if (domain.DataSourceType != DataSourceType.DomainList)
            {
                return items;
            }

            var listDataSourceConfig = domain.DataSourceConfiguration as ListDataSourceConfig;
            if (listDataSourceConfig == null)
            {
                return items;
            }

            // Each key and value pair becomes one DomainItemDto, in the list's order.
            return listDataSourceConfig.Items.ConvertAll(item => new DomainItemDto
            {
                Key = item.Key,
                Value = item.Value,
            });
        }
    }
}
