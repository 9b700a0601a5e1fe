/*
 * Deletes a template step class only when nothing refers to it, and lists a package's template
 * step classes for a tenant. The delete runs two existence queries, flow step definition steps
 * first and template steps second, and throws a FunctionalException at the first one that finds a
 * reference. The DELETE therefore runs only when both come back empty. The read builds one query,
 * streams its rows through a reader and fills a new TemplateStepClass per row with
 * LoadTemplateStepClass.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;

using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.DataLayer.Properties;

namespace Fennorix.DataLayer.Templates.TemplateStepClassAdapters
{
    public class TemplateStepClassAdapterSql2005 : TemplateStepClassAdapter
    {
        protected override void DropImplementation(TemplateStepClass persistibleObject, DataAccessContext context)
        {
            // ExecuteScalar yields null when the query returns no row, so any matching flow step
            // definition step blocks the delete.
            string queryCulpability = $"SELECT {Columns.FlowStepDefinitionStep_StepClass_Id} " +
                                      $"FROM {Tables.FlowStepDefinitionStep} " +
                                      $"WHERE {Columns.FlowStepDefinitionStep_StepClass_Id} = '{persistibleObject.Id.ToString()}'";

            if (DataAccessHelper.ExecuteScalar(queryCulpability, context) != null)
            {
                // The three arguments fill the resource's placeholders in order: what is being
                // deleted, its Id, and what refers to it.
                string message = string.Format(Resources.CannotDeleteWithCulpable,
                                               new string[3] { Resources.TemplateStepClass, persistibleObject.Id.ToString(), Resources.FlowStep });

                throw new FunctionalException(message);
            }

            queryCulpability = $"SELECT {Columns.TemplateStep_StepClass_Id} " +
                               $"FROM {Tables.TemplateStep} " +
                               $"WHERE {Columns.TemplateStep_StepClass_Id} = '{persistibleObject.Id.ToString()}'";

            if (DataAccessHelper.ExecuteScalar(queryCulpability, context) != null)
            {
                string message = string.Format(Resources.CannotDeleteWithCulpable, 
                                               new string[3] { Resources.TemplateStepClass, persistibleObject.Id.ToString(), Resources.TemplateStep });
                
                throw new FunctionalException(message);
            }

            // Reached only when neither reference check found a row.
            string commandText = $"DELETE FROM {Tables.TemplateStepClass} " +
                                 $"WHERE {Columns.TemplateStepClass_Id} = '{persistibleObject.Id.ToString()}'";

            DataAccessHelper.ExecuteNonQuery(commandText, context);
        }

        public override List<TemplateStepClass> GetTemplateStepClasses(PackageBase package, Guid tenantId, DataAccessContext context)
        {
            List<TemplateStepClass> templateStepClasses = new List<TemplateStepClass>();

            StringBuilder commandText = new StringBuilder();

            // Matches the package's classes whose tenant is either Guid.Empty or the given tenant,
            // so both sets come back together; the quote opened here is closed by the next append.
            commandText.Append($"SELECT * FROM {Tables.TemplateStepClass} WHERE {Columns.TemplateStepClass_Package_Id} = '");
            commandText.Append(package.Id.ToString());
            commandText.Append($"' AND ({Columns.TemplateStepClass_Tenant_Id} = '{Guid.Empty.ToString()}' OR {Columns.TemplateStepClass_Tenant_Id} = '");
            commandText.Append(tenantId.ToString() + $"')");
            commandText.Append($" ORDER BY {Columns.TemplateStepClass_ClassName}");

            // The using disposes the reader even if loading a row throws; with no matching rows
            // the loop never runs and an empty list is returned.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(commandText.ToString(), context))
            {
                while (reader.Read())
                {
                    TemplateStepClass templateStepClass = new TemplateStepClass();

                    LoadTemplateStepClass(templateStepClass, reader);

                    templateStepClasses.Add(templateStepClass);
                }
            }

            return templateStepClasses;
        }
    }
}
