/*
 * Reads and writes custom form rows in Oracle for the current tenant. Reading joins Package to
 * CustomForm through Package.CustomFormId and passes the SQL to the base class's GetCustomForms.
 * Saving is an upsert: one array of named Oracle parameters is bound to an UPDATE and, when that
 * is skipped or matches nothing, to an INSERT, and the array is disposed afterwards.
 */
namespace Fennorix.DataLayer.Templates.CustomFormDataAdapters
{
    using Fennorix.BusinessLayer.Packages;
    using Fennorix.BusinessLayer.Templates.Items;
    using Fennorix.DataLayer.Oracle;
    using Fennorix.DataLayer.Templates.CustomFormDataAdapters;
    using Qframework.Common.DataLayer;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using global::Oracle.DataAccess.Client;

    internal sealed class CustomFormDataAdapterOra : CustomFormDataAdapter
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Returns the form the package points to. The tenant clause is always appended, so a
        /// package id from another tenant matches no rows.
        /// </summary>
        public override List<CustomForm> GetParentsCustomForms(PackageBase package, DataAccessContext context)
        {
            var sql = "SELECT CustomForm.* FROM Package " +
                $"INNER JOIN CustomForm ON CustomForm.Id = Package.CustomFormId WHERE Package.Id = '{package.Id}' {$"AND Package.TenantId = '{base.TenantId}'"}";
            return base.GetCustomForms(sql, context);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void UpdateImplementation(CustomForm customForm, DataAccessContext context)
        {
            string sql;
            // An empty Id marks a form never saved. The fresh Guid assigned here is written by the
            // INSERT and stays on the caller's object.
            var isNew = customForm.Id == Guid.Empty;

            if (isNew)
            {
                customForm.Id = Guid.NewGuid();
            }

            // One parameter array serves both statements. Description and URI configuration XML go
            // in as CLOBs obtained through OraHelper.GetClob for this context.
            var oraParams = new[]
            {
                new OracleParameter(OraHelper.ORA_NAME_PARAM, OracleDbType.Varchar2, 256){Direction = ParameterDirection.Input, Value = customForm.Name },
                new OracleParameter(OraHelper.ORA_DESCRIPTION_PARAM, OracleDbType.Clob){Direction = ParameterDirection.Input, Value = OracleHelperParameterCache.ToOracleClob(customForm.Description, OraHelper.GetClob(context))},
                new OracleParameter(OraHelper.ORA_URI_CONFIGURATION_XML_PARAM, OracleDbType.Clob){Direction = ParameterDirection.Input, Value = OracleHelperParameterCache.ToOracleClob(GetUriConfigurationXml(customForm), OraHelper.GetClob(context)) },
                new OracleParameter(OraHelper.ORA_CONTAINER_ID_PARAM,
                    OracleDbType.Char){Direction = ParameterDirection.Input, Value = Convert.ToString(customForm.ContainerId)},
                new OracleParameter(OraHelper.ORA_FORM_TYPE_PARAM, OracleDbType.Varchar2, 256)
                {
                    Direction = ParameterDirection.Input,
                    Value= string.Join("|",customForm.CustomFormTypes.Select(formType=>formType.ToString()))
                },
                new OracleParameter(OraHelper.ORA_TENANT_PARAM, OracleDbType.Char){ Direction = ParameterDirection.Input, Value = Convert.ToString(TenantId) },
                new OracleParameter(OraHelper.ORA_ID_PARAM, OracleDbType.Char){ Direction = ParameterDirection.Input, Value = Convert.ToString(customForm.Id) },
            };

            // Because || short-circuits, a new form skips the UPDATE. For an existing Id, an
            // affected-row count below 1 (no row for this tenant and Id) falls through to the
            // INSERT, so an Id that was never stored is still created. Form types are stored
            // pipe-joined: types A and B give "A|B", and no types give an empty string.
            if (isNew || OraHelper.ExecuteNonQuery(context, CommandType.Text, sql = "UPDATE CustomForm SET " +
                $"Name = {OraHelper.ORA_NAME_PARAM}, " +
                $"ContainerID = {OraHelper.ORA_CONTAINER_ID_PARAM}, " +
                $"UriConfigurationXml = {OraHelper.ORA_URI_CONFIGURATION_XML_PARAM}, " +
                $"Description = {OraHelper.ORA_DESCRIPTION_PARAM}, " +
                $"CustomFormType = {OraHelper.ORA_FORM_TYPE_PARAM} " +
                $"WHERE TenantId = {OraHelper.ORA_TENANT_PARAM} AND Id = {OraHelper.ORA_ID_PARAM}", oraParams) < 1)
            {
                sql = "INSERT INTO CustomForm (Name, ContainerId, UriConfigurationXml, Description, CustomFormType, TenantId, Id) VALUES " +
                    $"({OraHelper.ORA_NAME_PARAM}, {OraHelper.ORA_CONTAINER_ID_PARAM}, {OraHelper.ORA_URI_CONFIGURATION_XML_PARAM}, {OraHelper.ORA_DESCRIPTION_PARAM}, {OraHelper.ORA_FORM_TYPE_PARAM}, {OraHelper.ORA_TENANT_PARAM}, {OraHelper.ORA_ID_PARAM} ) ";
                OraHelper.ExecuteNonQuery(context, CommandType.Text, sql, oraParams);
            }

            // Runs after whichever statements executed.
            OraHelper.DisposeOraParams(oraParams);
        }

        #endregion Protected Methods

        #endregion Methods
    }
}
