/*
 * Declares worklet data access. It covers package and parent-package listings, a single fetch by
 * id, name search within packages, and step validation fill and update. It also traces worklet
 * references both ways: down to worklets a worklet uses recursively, and up to the worklets or
 * template versions that reference it.
 */
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.DataLayer.Templates.TemplateWorkletDataAdapters
{
	public interface ITemplateWorkletDataAdapter : IDataAdapter<TemplateWorklet>
	{
		void FillStepValidations(TemplateWorklet templateWorklet, TemplateWorkletStep templateWorkletStep, DataAccessContext context);

		List<TemplateWorklet> GetParentsWorklets(PackageBase package, DataAccessContext context);

		List<TemplateWorklet> GetWorklets(PackageBase package, DataAccessContext context);

		void UpdateTemplateStep(TemplateWorklet templateWorklet, TemplateWorkletStep templateWorkletStep, DataAccessContext context);

		TemplateWorklet GetWorklet(Guid workletId, DataAccessContext context);

		List<TemplateWorklet> GetReferencedWorkletsRecursive(TemplateWorklet templateWorklet, DataAccessContext context);

		/// <summary>
		/// The excludeSelfReferences flag lets a worklet that references itself be left out of its
		/// own referencing list.
		/// </summary>
		List<TemplateWorklet> GetReferencingTemplateWorklets(TemplateWorklet templateWorklet, bool excludeSelfReferences, DataAccessContext context);

		List<TemplateVersion> GetReferencingTemplateVersions(TemplateWorklet templateWorklet, DataAccessContext context);

		/// <summary>
		/// Both this and GetReferencedWorklet resolve a worklet from a flow step id.
		/// </summary>
		TemplateWorklet GetParentWorklet(Guid flowStepId, DataAccessContext context);

		TemplateWorklet GetReferencedWorklet(Guid flowStepId, DataAccessContext context);

        List<TemplateWorklet> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);
    }
}
