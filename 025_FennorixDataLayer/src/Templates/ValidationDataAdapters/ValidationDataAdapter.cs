using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Qframework.Common.DataLayer;
using Validation = Fennorix.BusinessLayer.Templates.Items.Validation;

namespace Fennorix.DataLayer.Templates.ValidationDataAdapters
{
    /// <summary>
    /// Validations declared by packages, read and written through the shared package item storage.
    /// </summary>
    public class ValidationDataAdapter : PackageItemDataAdapter<Validation>, IValidationDataAdapter
    {
        public List<Validation> GetValidations(PackageBase packageBase, DataAccessContext context)
        {
            return GetItems(packageBase.Id, context);
        }

        public List<Validation> GetParentsValidations(PackageBase packageBase, DataAccessContext context)
        {
            return GetParentsItems(packageBase, context);
        }
    }
}
