/*
 * Declares template version persistence. It fills start, info, table, form configuration and step
 * validation data, and updates package content, form configuration, single steps or the whole
 * version. It also reads and writes a temporary version record, collects referenced worklets
 * recursively, and checks whether a step has a named output connector type.
 */
using System;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using System.Collections.Generic;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateVersionDataAdapters
{
	public interface ITemplateVersionDataAdapter : IDataAdapter<TemplateVersion>
	{
		void FillStepValidations(TemplateVersion templateVersion, TemplateStep templateStep, DataAccessContext context);

		void FillStartInformation(TemplateVersion templateVersion, DataAccessContext context);

		void UpdatePackageContent(TemplateVersion templateVersion, DataAccessContext context);

        void FillTemplateVersionInfo(TemplateVersion templateVersion, DataAccessContext context);

		/// <summary>
		/// The FormType argument selects which form configuration is filled; the matching update
		/// takes no type.
		/// </summary>
		void FillFormConfiguration(TemplateVersion templateVersion, FormType formType, DataAccessContext context);

		void UpdateFormConfiguration(TemplateVersion templateVersion, DataAccessContext context);

		void UpdateTemplateStep(TemplateVersion templateVersion, TemplateStep templateStep, DataAccessContext context);

		List<TemplateWorklet> GetReferencedWorkletsRecursive(Guid templateId, Guid versionId, DataAccessContext context);

		/// <summary>
		/// The deleteItems flag travels with the whole-version update.
		/// </summary>
		void UpdateAll(TemplateVersion persistibleObject, bool deleteItems, DataAccessContext context);

        void FillTemplateVersionTable(TemplateVersion templateVersion, DataAccessContext context);

		/// <summary>
		/// Returns a request/response message type, so the temporary record shares its shape with
		/// the messaging layer.
		/// </summary>
		TemplateVersionTempRequestResponse GetTemplateVersionTemp(Guid versionId, DataAccessContext context);

		void UpdateTemplateVersionTemp(TemplateVersionTempRequestResponse templateVersionTemp, DataAccessContext context);
	
        bool HasOutputConnectorTypeDefined(TemplateStepBase currentStep, string errorConnectorName, DataAccessContext readContext);
    }
}
