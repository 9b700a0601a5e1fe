/*
 * Removes data domains from a package by id and reports one delete notification per requested id.
 * Apply checks that the ids match rows before removing any, so a failed check leaves the package
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.EventHub.Dtos.Interface;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.DataDomains;
using Fennorix.EventHub.Dtos.Package.Operations.Flows;
using Fennorix.EventHub.Dtos.Package.Operations.Groups;
using Fennorix.EventHub.Dtos.Package.Operations.Tasks;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Operations.DataDomains
{
    public class DeleteDataDomainsOperation : PackageOperationBase
    {
        private List<Guid> _dataDomainIds = new List<Guid>();

        public DeleteDataDomainsOperation()
        {
        }

        public List<Guid> DataDomainIds
        {
            get { return _dataDomainIds; }
            set { _dataDomainIds = value; }
        }

        public override bool Notify => true;

        public override void Apply(PackageRequestResponse package)
        {
            // Each stored DomainId is parsed as a Guid, so a malformed stored id throws here.
            // ToList copies the matches, so rows can be removed while looping.
            var dataDomainsToDelete = package.DataDomains.DataDomain.Where(d => _dataDomainIds.Contains(new Guid(d.DomainId))).ToList();
            // Counts differ when an id has no row or is repeated. For ids A and A with one row A,
            // one row matches two ids, and the call throws.
            if (dataDomainsToDelete.Count() != _dataDomainIds.Count)
            {
                throw new ObjectNotFoundException();
            }

            foreach (var dataDomainRow in dataDomainsToDelete)
            {
                package.DataDomains.DataDomain.RemoveDataDomainRow(dataDomainRow);
            }
        }

        public override List<PackageOperationNotificationDto> GetNotifications()
        {
            return _dataDomainIds.ConvertAll<PackageOperationNotificationDto>(id => new DeleteDataDomainNotificationDto()
            {
                Id = id
            });
        }
    }
}
