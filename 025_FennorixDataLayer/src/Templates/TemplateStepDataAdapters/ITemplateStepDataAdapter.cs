/*
 * Declares template step persistence beyond generic CRUD. It fills validation mappings and
 * configuration, fetches one step by template id, version id and step name, and searches by name
 * within given package ids.
 */
using System;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Templates;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Templates.TemplateStepDataAdapters
{
	public interface ITemplateStepDataAdapter : IDataAdapter<TemplateStep>
	{
		void FillValidationMappings(TemplateVersion templateVersion, TemplateStep templateStep, DataAccessContext context);

		TemplateStep GetTemplateStep(Guid templateId, Guid templateVersionId, string templateStepName, DataAccessContext context);

		List<TemplateStep> SearchByName(string name, List<Guid> packagesToSearch, DataAccessContext context);

		void FillTemplateStep(TemplateStep persistibleObject, DataAccessContext context);

		void FillTemplateStepConfiguration(TemplateStepBase templateStep, DataAccessContext context);
	}
}
