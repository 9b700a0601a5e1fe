/*
 * Deletes a chosen set of template data rows from a package, together with each row's value and
 * dependency rows, and reports one delete notification per requested id. Apply first collects the
 * rows whose parsed Id appears in TemplateDataIds. It changes nothing unless every id matched. For
 * each matched row it then removes the children through RemoveValues and
 * RemoveTemplateDataDependencies before removing the row itself.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.TemplateData;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.BackEnd.BusinessActions.Operations.TemplateData
{
    public class DeleteTemplateDataOperation : PackageOperationBase
    {
        public DeleteTemplateDataOperation() { }

        /// <summary>
        /// Ids to delete. A duplicate id makes the match count fall short of this list's count, so
        /// Apply throws instead of deleting.
        /// </summary>
        List<Guid> templateDataIds = new List<Guid>();
        public List<Guid> TemplateDataIds { get => templateDataIds; set => templateDataIds = value; }

        public override bool Notify => true;

        public override void Apply(PackageRequestResponse package)
        {
            var templateData = package.TemplateData.TemplateData.Where(d => IsSelectedDatum(d)).ToList();

            // All-or-nothing check made before any removal. With ids A and B but only A present, 1
            // != 2 throws and nothing is deleted. An empty id list matches zero rows and removes
            // nothing.
            if (templateData.Count() != TemplateDataIds.Count)
            {
                throw new ObjectNotFoundException();
            }

            TemplateDataMessage.TemplateDataRow datum = null;

            foreach (var item in templateData)
            {
                datum = item;

                // Children are removed first, so no value or dependency row is left tied to a
                // removed datum.
                RemoveValues(package.TemplateData, datum);
                RemoveTemplateDataDependencies(package.TemplateData, datum);
                package.TemplateData.TemplateData.RemoveTemplateDataRow(datum);
            }
        }

        public override List<PackageOperationNotificationDto> GetNotifications()
        {
            return TemplateDataIds.ConvertAll<PackageOperationNotificationDto>(item => new DeleteTemplateDataNotificationDto() { Id = item });
        }

        void RemoveValues(TemplateDataMessage package, TemplateDataMessage.TemplateDataRow templateDatum)
        {
            foreach (var value in templateDatum.GetValueRows())
            {
                package.Value.RemoveValueRow(value);
            }
        }

        void RemoveTemplateDataDependencies(TemplateDataMessage package, TemplateDataMessage.TemplateDataRow templateDatum)
        {
            foreach (var dependency in templateDatum.GetDependenciesRows())
            {
                package.Dependencies.RemoveDependenciesRow(dependency);
            }
        }

        bool IsSelectedDatum(TemplateDataMessage.TemplateDataRow item)
        {
            // The stored string is parsed with new Guid, so an Id that is not GUID text throws
            // FormatException, and the letter case of the stored text does not affect matching.
            return TemplateDataIds.Contains(new Guid(item.Id));
        }
    }
}
