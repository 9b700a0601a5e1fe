/*
 * Declares validation data access: an existence check, listings for a package or its parents, and
 * name search within given packages. Validation is aliased to the Items type to fix which class
 * the name means.
 */
using System.Collections.Generic;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Validation = Fennorix.BusinessLayer.Templates.Items.Validation;

namespace Fennorix.DataLayer.Templates.ValidationDataAdapters
{
	public interface IValidationDataAdapter : IDataAdapter<Validation>
	{
		bool Exists(Validation validation, DataAccessContext context);

		List<Validation> GetParentsValidations(PackageBase packageBase, DataAccessContext context);

		List<Validation> GetValidations(PackageBase packageBase, DataAccessContext context);

        List<Validation> SearchByName(string name, List<System.Guid> packagesToSearch, DataAccessContext context);
	}
}
