using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Validation = Fennorix.BusinessLayer.Templates.Items.Validation;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The validations a package declares, and those of the packages above it.
    /// </summary>
    public class ValidationAction : BaseActionWithSession
    {
        public ValidationAction(Guid actionId)
            : base(actionId)
        {
        }

        public List<ValidationMessage> GetValidations(SimplePackageRequestResponse req)
        {
            using (var context = new DataAccessContext())
            {
                // The package is built from its id alone, and the adapter's order is kept.
                return DataAdapterFactory.Instance.GetValidationDataAdapter(TenantId).GetValidations(new Package(req.PackageId), context).ConvertAll(ToMessage);
            }
        }

        /// <summary>
        /// The validations of the package and of every package above it, the package's own first.
        /// </summary>
        public List<ValidationMessage> GetInheritedValidations(SimplePackageRequestResponse req)
        {
            // One adapter serves both queries. It is taken before the context opens.
            var validations = DataAdapterFactory.Instance.GetValidationDataAdapter(TenantId);
            using (var context = new DataAccessContext())
            {
                var package = new Package(req.PackageId);
                // The package's own validations come first, then its parents'. Concat drops no
                // repeats, so one returned by both queries appears twice.
                return validations.GetValidations(package, context).Concat(validations.GetParentsValidations(package, context)).Select(ToMessage).ToList();
            }
        }

        private static ValidationMessage ToMessage(Validation validation)
        {
            // Only these four fields reach the message.
            return new ValidationMessage { Id = validation.Id, Name = validation.Name, Description = validation.Description, Configuration = validation.Configuration };
        }
    }
}
