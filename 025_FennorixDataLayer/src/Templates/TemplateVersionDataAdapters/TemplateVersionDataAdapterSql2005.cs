/*
 * Writes template versions and their parts (steps, timed actions, step connections and
 * associations, and per-type forms) to SQL Server. It builds SQL text from resource fragments and
 * values and runs it through DataAccessHelper inside the caller's DataAccessContext. Every
 * statement carries TenantId. Steps and timed actions use an update-first pattern: an empty Guid
 * id marks a new item, which gets a fresh Guid and is inserted, while a known id is updated and
 * falls back to an insert when no row was affected. Version rows and forms are instead looked up
 * first, then inserted or updated depending on the result.
 */
using System;
using System.Data;
using System.Threading;

using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Fennorix.DataLayer.Properties;

namespace Fennorix.DataLayer.Templates.TemplateVersionDataAdapters
{
    /// <summary>
    /// Implementation of a TemplateVersionDataAdapter extension for Sql2005
    /// </summary>
    public class TemplateVersionDataAdapterSql2005 : TemplateVersionDataAdapter
    {
        /// <summary>
        /// Update templateStep with full info in its container.
        /// </summary>
        public override void UpdateTemplateStep(TemplateVersion templateVersion, TemplateStep templateStep, DataAccessContext context)
        {
            // An empty Id marks a step that has never been stored. It skips the update attempt and
            // goes straight to the insert path after receiving a new Guid.
            bool forceInsert = (templateStep.Id == Guid.Empty);

            // onceOnly is true when any data or role scope entry has Instance scope, or when
            // attachments may be added with a minimum above zero. For example, AddAllowed true
            // with MinAttachmentCount 0 and no Instance entries gives false. It is written as 0 or
            // 1 via Convert.ToInt32.
            Boolean onceOnly = (templateStep.TemplateStepScope.DataScope.Exists(s => s.Scope == ItemScope.Instance) ||
                   templateStep.TemplateStepScope.RolesScope.Exists(s => s.Scope == ItemScope.Instance) ||
                   (templateStep.TemplateStepScope.AttachmentScope.AddAllowed && templateStep.TemplateStepScope.AttachmentScope.MinAttachmentCount > 0));

            // Each optional reference becomes either the SQL null literal resource or the quoted
            // Guid text. A null parent, or an empty Guid for the other three, yields the null
            // literal. The same four strings are reused by both the update and the insert, so both
            // paths write identical values.
            String parentStepString = (templateStep.ParentStep == null) ? Resources.SqlDbNull : Resources.SqlQuote + templateStep.ParentStep.Id.ToString() + Resources.SqlQuote;
            String referencedTemplateString = (templateStep.ReferencedWorkletId == Guid.Empty) ? Resources.SqlDbNull : Resources.SqlQuote + templateStep.ReferencedWorkletId.ToString() + Resources.SqlQuote;
            String taskManagerIdString = (templateStep.TaskManagerId == Guid.Empty) ? Resources.SqlDbNull : Resources.SqlQuote + templateStep.TaskManagerId.ToString() + Resources.SqlQuote;
            String addresseeIdString = (templateStep.AlternativeAddresseeId == Guid.Empty) ? Resources.SqlDbNull : Resources.SqlQuote + templateStep.AlternativeAddresseeId.ToString() + Resources.SqlQuote;

            // The custom form must already exist for this tenant before anything is written. When
            // the check fails, ObjectNotFoundException carries the form's Id, no statement has
            // run, and a new step still has its empty Id.
            if (templateStep.CustomForm != null && !DataAdapterFactory.Instance.GetCustomFormDataAdapter(base.TenantId).Exists(templateStep.CustomForm, context))
            {
                throw new ObjectNotFoundException(
                    Resources.TemplateCustomForm,
                    templateStep.CustomForm.Id);
            }

            if (forceInsert)
            {
                // The new Guid is assigned on the passed step itself, so the caller sees the id
                // that the insert below stores.
                templateStep.Id = Guid.NewGuid();
            }
            else
            {
                // If no database row was updated, Insert new row is forced
                if (DataAccessHelper.ExecuteNonQuery(Resources.TsVersionVerisonStepDelete +
                                                     Resources.SqlQuote + templateStep.TemplateStepClassId.ToString() + Resources.SqlQuote +
                                                     Resources.TsName + DataAccessHelper.StringClean(templateStep.Name, 256) + Resources.SqlQuote +
                                                     Resources.TsDescription + DataAccessHelper.StringClean(templateStep.Description) + Resources.SqlQuote +
                                                     Resources.TsConfiguration +
                                                     DataAccessHelper.StringXml(templateStep.Configuration) + Resources.FieldsDelimiter +
                                                     Resources.TsGraphicConfiguration +
                                                     DataAccessHelper.StringXml(templateStep.GraphicConfiguration) + Resources.FieldsDelimiter +
                                                     Resources.TsResponses +
                                                     DataAccessHelper.StringXml(templateStep.Responses) + Resources.FieldsDelimiter +
                                                     Resources.TsScope +
                                                     DataAccessHelper.StringXml(GetXmlFromScope(templateStep.TemplateStepScope)) + Resources.FieldsDelimiter +
                                                     Resources.TsCustomFormId +
                                                     GetCustomFormIdSqlString(templateStep.CustomForm) + Resources.FieldsDelimiter +
                                                     Resources.TsHelpText +
                                                     DataAccessHelper.StringClean(templateStep.HelpText) + Resources.SqlQuote +
                                                     Resources.TsRequiresSignature + Convert.ToInt32(templateStep.RequiresSignature) + Resources.FieldsDelimiter +
                                                     Resources.TsSendsNotifications + Convert.ToInt32(templateStep.SendsNotifications) + Resources.FieldsDelimiter +
                                                     Resources.TsReferenceTemplateId + referencedTemplateString + Resources.FieldsDelimiter +
                                                     Resources.TsParentStep + parentStepString + Resources.FieldsDelimiter +
                                                     Resources.TsAlternativeUserId + taskManagerIdString + Resources.FieldsDelimiter +
                                                     Resources.TsAlternativeAddresseeId + addresseeIdString + Resources.FieldsDelimiter +
                                                     Resources.TsOnceOnly + Convert.ToInt32(onceOnly) + Resources.FsFilterForTenant + TenantId + Resources.QueryClosingParentheses +
                                                     Resources.FsEndQuery + DataAccessHelper.GetString(templateStep.Id), context) <= 0)
                {
                    // The step had a non-empty Id but no row matched it. Its existing Id is kept
                    // and used unchanged by the insert below.
                    forceInsert = true;
                }
            }

            if (forceInsert)
            {
                // Values are positional and must follow the column order of the insert resource.
                // Note that the parent step comes last here, while in the update it precedes the
                // alternative user. Name is cleaned with a 256 limit in both statements.
                DataAccessHelper.ExecuteNonQuery(Resources.TsVersionStepInsert +
                                                 Resources.SqlQuote + TenantId + Resources.SqlQuote + Resources.FieldsDelimiter +
                                                     Resources.SqlQuote + templateStep.TemplateStepClassId.ToString() + Resources.SqlQuote + Resources.FieldsDelimiter +
                                                     Resources.SqlQuote + DataAccessHelper.StringClean(templateStep.Name, 256) + Resources.SqlQuote + Resources.FieldsDelimiter +
                                                     Resources.SqlQuote + DataAccessHelper.StringClean(templateStep.Description) + Resources.SqlQuote + Resources.FieldsDelimiter +
                                                     DataAccessHelper.StringXml(templateStep.Configuration) + Resources.FieldsDelimiter +
                                                     DataAccessHelper.StringXml(templateStep.GraphicConfiguration) + Resources.FieldsDelimiter +
                                                     DataAccessHelper.StringXml(templateStep.Responses) + Resources.FieldsDelimiter +
                                                     DataAccessHelper.StringXml(GetXmlFromScope(templateStep.TemplateStepScope)) + Resources.FieldsDelimiter +
                                                     Resources.SqlQuote + templateStep.Id.ToString() + Resources.SqlQuote + Resources.FieldsDelimiter +
                                                     GetCustomFormIdSqlString(templateStep.CustomForm) + Resources.FieldsDelimiter +
                                                     Resources.SqlQuote + DataAccessHelper.StringClean(templateStep.HelpText) + Resources.SqlQuote + Resources.FieldsDelimiter +
                                                     Convert.ToInt32(templateStep.RequiresSignature) + Resources.FieldsDelimiter +
                                                     Convert.ToInt32(templateStep.SendsNotifications) + Resources.FieldsDelimiter +
                                                     referencedTemplateString + Resources.FieldsDelimiter +
                                                     taskManagerIdString + Resources.FieldsDelimiter +
                                                     addresseeIdString + Resources.FieldsDelimiter +
                                                     Convert.ToInt32(onceOnly) + Resources.FieldsDelimiter +
                                                     parentStepString +
                                                     Resources.FieldValueDelClosePar, context);

                // This second insert ties the step Id to the version's template Id and version Id.
                // It runs only on the insert path, so a step that was updated successfully gets no
                // new link row.
                DataAccessHelper.ExecuteNonQuery(Resources.IvInsert + TenantId + Resources.SqlQuote + "," +
                                                 Resources.SqlQuote + templateVersion.TemplateId + Resources.SqlQuote + "," +
                                                 Resources.SqlQuote + templateVersion.Id + Resources.SqlQuote + "," +
                                                 Resources.SqlQuote + templateStep.Id + Resources.QueryClosingParentheses, context);
            }
        }

        /// <summary>
        /// Update template record with Action in its container.
        /// </summary>
        protected override void UpdateTemplateStepAction(TemplateStepAction timedAction, TemplateStep ts, DataAccessContext context)
        {
            // Timed actions follow the same rule as steps: an empty Id means new, so the action
            // gets a Guid on the passed object and is inserted without an update attempt.
            bool forceInsert = (timedAction.Id == Guid.Empty);

            if (forceInsert)
            {
                timedAction.Id = Guid.NewGuid();
            }
            else
            {

                // The update is filtered both by the action Id and by the owning step's Id. An
                // action whose Id is stored under a different step therefore matches no row and is
                // inserted again for this step. ActionClass is written as its byte value in
                // quotes, and the timing as the XML of TimeInfo.
                if (DataAccessHelper.ExecuteNonQuery(Resources.TafVersionVerisonActionDelete +
                                                     Resources.SqlQuote + (byte)timedAction.ActionClass + Resources.SqlQuote + Resources.FieldsDelimiter +
                                                     Resources.TafTimeAction +
                                                     DataAccessHelper.StringXml(timedAction.TimeInfo.OuterXml) + Resources.FsFilterForTenant + TenantId + Resources.QueryClosingParentheses +
                                                     Resources.FsEndQuery + Resources.SqlQuote + timedAction.Id + Resources.SqlQuote +
                                                     Resources.TafFilter + Resources.SqlQuote + ts.Id + Resources.SqlQuote, context) <= 0)
                {
                    forceInsert = true;
                }
            }
            if (forceInsert)
            {
                // The insert values are positional: tenant, owning step Id, action Id, ActionClass
                // byte and the TimeInfo XML, in that order.
                DataAccessHelper.ExecuteNonQuery(Resources.IafInsert +
                                                 Resources.SqlQuote + TenantId + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + ts.Id + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + timedAction.Id + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + (byte)timedAction.ActionClass + Resources.SqlQuote + Resources.FieldsDelimiter + DataAccessHelper.StringXml(timedAction.TimeInfo.OuterXml) + Resources.FieldValueDelClosePar, context);
            }
        }

        /// <summary>
        /// Saves a connection in the database
        /// </summary>
        /// <param name="version">Version with connection tables</param>
        /// <param name="templateStepConnection">StepConnection</param>
        /// <param name="context">Connection context to be used</param>
        protected override void InsertTemplateStepConnection(TemplateVersion version, TemplateStepConnection templateStepConnection, DataAccessContext context)
        {
            // Both statements run unconditionally and their row counts are ignored, so there is no
            // insert fallback as for steps. The first is built from the from/to step ids, the
            // graphic configuration XML, the connection Id and both connector ids. It is
            // terminated by CnConnectionEnd. The second links the connection Id to this version
            // and template.
            DataAccessHelper.ExecuteNonQuery(Resources.CnVersionVersionConnectionDelete + TenantId + Resources.CnFromStep + templateStepConnection.FromTemplateStepId + Resources.CnToStep + templateStepConnection.ToTemplateStepId + Resources.TscGraphicsConfiguration + DataAccessHelper.StringXml(templateStepConnection.GraphicConfigurationXml.OuterXml) + Resources.TscId + templateStepConnection.TemplateStepConnectionId + Resources.CnFromConnector + DataAccessHelper.StringClean(templateStepConnection.FromTemplateStepConnectorId) + Resources.CnToConnector + DataAccessHelper.StringClean(templateStepConnection.ToTemplateStepConnectorId) + Resources.CnConnectionEnd, context);

            DataAccessHelper.ExecuteNonQuery(Resources.CnInsert + TenantId + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + version.Id + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + version.TemplateId + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + templateStepConnection.TemplateStepConnectionId + Resources.QueryClosingParentheses, context);
        }

        /// <summary>
        /// Identical to InsertTemplateStepConnection except that the first statement is terminated
        /// by CnAssociationEnd. The linking statement is the same, so connections and associations
        /// are attached to a version in one shared way.
        /// </summary>
        protected override void InsertTemplateStepAssociation(TemplateVersion version, TemplateStepConnection templateStepConnection, DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery(Resources.CnVersionVersionConnectionDelete + TenantId + Resources.CnFromStep + templateStepConnection.FromTemplateStepId + Resources.CnToStep + templateStepConnection.ToTemplateStepId + Resources.TscGraphicsConfiguration + DataAccessHelper.StringXml(templateStepConnection.GraphicConfigurationXml.OuterXml) + Resources.TscId + templateStepConnection.TemplateStepConnectionId + Resources.CnFromConnector + DataAccessHelper.StringClean(templateStepConnection.FromTemplateStepConnectorId) + Resources.CnToConnector + DataAccessHelper.StringClean(templateStepConnection.ToTemplateStepConnectorId) + Resources.CnAssociationEnd, context);

            DataAccessHelper.ExecuteNonQuery(Resources.CnInsert + TenantId + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + version.Id + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + version.TemplateId + Resources.SqlQuote + Resources.FieldsDelimiter + Resources.SqlQuote + templateStepConnection.TemplateStepConnectionId + Resources.QueryClosingParentheses, context);
        }


        /// <summary>
        /// Creates the version row if none exists for tenant, template and version Id, otherwise
        /// updates it. Exactly one statement is executed at the end.
        /// </summary>
        protected override void UpdateTemplateVersionTable(TemplateVersion templateVersion, DataAccessContext context)
        {

            // A name and a container are required. Without them a TechnicalException with the
            // RequiredItemMissed text, localized to the current thread culture, is thrown before
            // any query runs.
            if (String.IsNullOrEmpty(templateVersion.Name) || templateVersion.Container == null)
            {
                throw new TechnicalException(Resources.ResourceManager.GetString("RequiredItemMissed", Thread.CurrentThread.CurrentCulture));
            }

            String sql = String.Format(Fennorix.DataLayer.Properties.Resources.VVersionExist, TenantId, templateVersion.TemplateId, templateVersion.Id);

            String instr;
            // A null scalar is taken to mean no row exists yet for these three ids.
            if (DataAccessHelper.ExecuteScalar(sql, context) == null)
            {
                sql = Fennorix.DataLayer.Properties.Resources.VVersionInsert;

                // Placeholders in order: tenant, template Id, version Id, storage Id, graphic XML
                // or the SQL null literal, then IsBpmn, IsDraft and AllowStartAsGuest as 0 or 1.
                instr = string.Format(sql, TenantId, templateVersion.TemplateId, templateVersion.Id, templateVersion.StorageId,
                                       (templateVersion.GraphicConfigurationXml != null
                                            ? DataAccessHelper.StringXml(
                                                  templateVersion.GraphicConfigurationXml.OuterXml)
                                            : Fennorix.DataLayer.Properties.Resources.SqlDbNull),
                                       Convert.ToInt32(templateVersion.IsBpmn), Convert.ToInt32(templateVersion.IsDraft), Convert.ToInt32(templateVersion.AllowStartAsGuest));
            }
            else
            {
                // The update writes storage Id, IsDraft and AllowStartAsGuest only. IsBpmn is set
                // on insert alone.
                sql = String.Format(Fennorix.DataLayer.Properties.Resources.VVersionUpdate,
                                    templateVersion.StorageId,
                                    Convert.ToInt32(templateVersion.IsDraft),
                                    Convert.ToInt32(templateVersion.AllowStartAsGuest));
                // The graphic configuration is appended only when present. With a null
                // configuration the update carries no graphic column at all, unlike the insert,
                // which writes the SQL null literal.
                if (templateVersion.GraphicConfigurationXml != null)
                {
                    sql = sql + Resources.VGraphicConfiguration + DataAccessHelper.StringXml(
                            templateVersion.GraphicConfigurationXml.OuterXml) + Resources.FieldsDelimiter;
                }

                // The VReplace fragment, formatted with tenant, template and version ids,
                // completes the update statement.
                sql = sql + String.Format(Resources.VReplace, TenantId, templateVersion.TemplateId, templateVersion.Id);

                 instr = sql;
            }

            // Both branches leave their final statement in instr, so this single call executes
            // either the insert or the update.
            DataAccessHelper.ExecuteNonQuery(instr, context);
        }

        /// <summary>
        /// Updates a template form
        /// </summary>
        protected override void UpdateTemplateVersionForm(Guid templateId, Guid versionId, FormType formType, FormConfiguration formConfiguration, DataAccessContext context)
        {
            // The reader is used only to test whether at least one row exists for tenant,
            // template, version and form type (as an int). The using block closes it before any
            // further statement runs on the same context.
            Boolean found = false;
            using (IDataReader r = DataAccessHelper.ExecuteReaderQuery(
                string.Format(
                    Resources.TempVerFormQuery,
                    TenantId,
                    templateId,
                    versionId,
                    Convert.ToInt32(formType)),
                context))
            {
                if (r.Read())
                {
                    found = true;
                }
            }

            if (found)   // Form exists in db, update it
            {
                // An existing form with a null configuration is left as it is: no statement runs.
                if (formConfiguration != null)
                {
                    TemplateInteractionScope scope = formConfiguration.Scope;
                    CustomForm cf = formConfiguration.CustomForm;

                    // Placeholders in order: scope XML, custom form id text, then tenant,
                    // template, version and form type for the row filter.
                    DataAccessHelper.ExecuteNonQuery(
                        string.Format(
                            Resources.TempVerFormUpdate,
                            DataAccessHelper.StringXml(TemplateVersionDataAdapter.GetXmlFromScope(scope)),
                            GetCustomFormIdSqlString(cf),
                            TenantId,
                            templateId,
                            versionId,
                            Convert.ToInt32(formType)),
                        context);
                }
            }
            else     // Form doesn't exist, create it
            {
                // A missing form is always created. When no configuration is given, a default is
                // built, using the boolean constructor with true only for InletForm and the
                // parameterless one for every other type.
                if (formConfiguration == null)
                {
                    if (formType == FormType.InletForm)
                    {
                        formConfiguration = new FormConfiguration(true);
                    }
                    else
                    {
                        formConfiguration = new FormConfiguration();
                    }
                }

                TemplateInteractionScope scope = formConfiguration.Scope;
                CustomForm cf = formConfiguration.CustomForm;

                // Placeholders in order: tenant, template, version, form type as int, scope XML
                // and custom form id text.
                DataAccessHelper.ExecuteNonQuery(
                    string.Format(Resources.TempVerFormInsert,
                        TenantId,
                        templateId,
                        versionId,
                        Convert.ToInt32(formType),
                        DataAccessHelper.StringXml(TemplateVersionDataAdapter.GetXmlFromScope(scope)),
                        GetCustomFormIdSqlString(cf)),
                    context);
            }
        }
    }
}
