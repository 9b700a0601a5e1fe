/*
 * Declares the step-class adapter with two list lookups: all step classes, or the classes of one
 * package for an explicitly passed tenant id.
 */
using System.Collections.Generic;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Packages;

namespace Fennorix.DataLayer.Templates.TemplateStepClassAdapters
{
	using Fennorix.BusinessLayer.Templates;

	public interface ITemplateStepClassAdapter : IDataAdapter<TemplateStepClass>
	{
		List<TemplateStepClass> GetStepClasses(DataAccessContext context);

		List<TemplateStepClass> GetTemplateStepClasses(PackageBase package, System.Guid tenantId, DataAccessContext context);

	}
}
