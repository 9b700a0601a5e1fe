/*
 * Stores and loads data domain definitions in Oracle for the current tenant, and keeps per-domain
 * named entries with descriptions. Reading joins Package to DataDomain through
 * Package.DataDomainId, orders by name, and hands the SQL to the base class's GetDataDomains.
 * Saving builds one shared parameter array, then uses a narrow UPDATE as an existence check to
 * choose between an INSERT and a full UPDATE. Entry writes bind the description as a CLOB and
 * dispose it in a finally block.
 */
namespace Fennorix.DataLayer.Templates.DataDomainDataAdapters
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    using Fennorix.BusinessLayer.Packages;
    using Fennorix.BusinessLayer.Templates.Items;
    using Fennorix.DataLayer.Oracle;
    using Qframework.Common;
    using Qframework.Common.DataLayer;
    using global::Oracle.DataAccess.Client;


    public class DataDomainDataAdapterOra : DataDomainDataAdapter
    {
        #region Methods

        #region Public Methods

        /// <summary>
        /// Filters on the given package id and the base class's tenant, and sorts by domain name
        /// ascending.
        /// </summary>
        public override List<DataDomain> GetParentsDataDomains(PackageBase package, DataAccessContext context)
        {
            string cmdText = "SELECT DataDomain.* FROM Package " +
                $"INNER JOIN DataDomain ON DataDomain.Id = Package.DataDomainId WHERE Package.Id = '{package.Id}' {$"AND Package.TenantId = '{base.TenantId}'"} " +
                $"ORDER BY DataDomain.Name ASC";
            return GetDataDomains(cmdText, context);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void UpdateImplementation(DataDomain persistibleObject, DataAccessContext context)
        {
            // A Guid.Empty Id means unsaved. The new Guid becomes the INSERT's key and stays on
            // the caller's object.
            var isNew = persistibleObject.Id == Guid.Empty;
            if (isNew) { persistibleObject.Id = Guid.NewGuid(); }

            string sql;

            // Every statement below binds this array. For each XML column, NvlXml builds the
            // parameter and NvlXmlParam the matching SQL text from the same value. The flag is
            // stored as decimal 1 or 0, and DataType as its full type name, such as System.String.
            var oraParams = new[]
            {
                new OracleParameter(OraHelper.ORA_NAME_PARAM, OracleDbType.Varchar2, 256){Direction = ParameterDirection.Input, Value = persistibleObject.Name},
                new OracleParameter(OraHelper.ORA_DESCRIPTION_PARAM, OracleDbType.Clob){Direction = ParameterDirection.Input, Value = OracleHelperParameterCache.ToOracleClob(persistibleObject.Description, OraHelper.GetClob(context))},
                new OracleParameter(OraHelper.ORA_DATA_TYPE_PARAM, OracleDbType.Varchar2){Direction = ParameterDirection.Input, Value = persistibleObject.DataType.FullName },
                new OracleParameter(OraHelper.ORA_CONTROL_TYPE_PARAM, OracleDbType.Varchar2){Direction = ParameterDirection.Input, Value = Convert.ToString(persistibleObject.ControlType) },
                new OracleParameter(OraHelper.ORA_SOURCE_TYPE_PARAM, OracleDbType.Varchar2){Direction = ParameterDirection.Input, Value = Convert.ToString(persistibleObject.DataSourceType)},
                OraHelper.NvlXml(OraHelper.ORA_DATA_SOURCE_CONFIGURATION_XML_PARAM, persistibleObject.DataSourceConfigurationXml, context),
                OraHelper.NvlXml(OraHelper.ORA_CONFIGURATION_XML_PARAM, persistibleObject.Configuration, context),
                OraHelper.NvlXml(OraHelper.ORA_CONSTRAINTS_XML_PARAM, CreateConstraintsXml(persistibleObject), context),
                new OracleParameter(OraHelper.ORA_REQUIRES_DATA_DESCR_PARAM, OracleDbType.Decimal){Direction = ParameterDirection.Input, Value = Convert.ToInt32(persistibleObject.RequiresDataDescription)},
                new OracleParameter(OraHelper.ORA_CONTAINER_ID_PARAM, OracleDbType.Char){Direction = ParameterDirection.Input, Value = Convert.ToString(persistibleObject.ContainerId) },
                new OracleParameter(OraHelper.ORA_TENANT_PARAM, OracleDbType.Char){Direction = ParameterDirection.Input, Value =Convert.ToString(TenantId)},
                new OracleParameter(OraHelper.ORA_ID_PARAM, OracleDbType.Char){Direction = ParameterDirection.Input, Value = Convert.ToString(persistibleObject.Id)}
            };

            // This UPDATE writes only the three XML columns and acts as the existence probe. A new
            // domain skips it. An affected-row count below 1 sends control to the INSERT. A match
            // leads to the else branch, so an existing domain costs two UPDATEs.
            if (isNew || OraHelper.ExecuteNonQuery(context, CommandType.Text,
                    sql = "UPDATE DataDomain SET " +
                      "DataSourceXml= " + OraHelper.NvlXmlParam(OraHelper.ORA_DATA_SOURCE_CONFIGURATION_XML_PARAM, persistibleObject.DataSourceConfigurationXml) + "," +
                      "ConfigurationXml = " + OraHelper.NvlXmlParam(OraHelper.ORA_CONFIGURATION_XML_PARAM, persistibleObject.Configuration) + "," +
                      "ConstraintsXml = " + OraHelper.NvlXmlParam(OraHelper.ORA_CONSTRAINTS_XML_PARAM, CreateConstraintsXml(persistibleObject)) +
                      $" WHERE TenantId = {OraHelper.ORA_TENANT_PARAM} AND Id = {OraHelper.ORA_ID_PARAM} ",
                    oraParams
                    ) < 1)
            {
                // Uses the same NvlXmlParam fragments as the probe, so the text's XML placeholders
                // agree with oraParams.
                sql = "INSERT INTO DataDomain (Name,Description,DataType,ControlType,DataSourceType,DataSourceXml,ConfigurationXml,ConstraintsXml,RequiresDataDescr,ContainerId,TenantId,Id) " +
                    $"VALUES ({OraHelper.ORA_NAME_PARAM},{OraHelper.ORA_DESCRIPTION_PARAM},{OraHelper.ORA_DATA_TYPE_PARAM},{OraHelper.ORA_CONTROL_TYPE_PARAM},{OraHelper.ORA_SOURCE_TYPE_PARAM}," +
                    OraHelper.NvlXmlParam(OraHelper.ORA_DATA_SOURCE_CONFIGURATION_XML_PARAM, persistibleObject.DataSourceConfigurationXml) + "," +
                    OraHelper.NvlXmlParam(OraHelper.ORA_CONFIGURATION_XML_PARAM, persistibleObject.Configuration) + "," +
                    OraHelper.NvlXmlParam(OraHelper.ORA_CONSTRAINTS_XML_PARAM, CreateConstraintsXml(persistibleObject)) +
                    $",{OraHelper.ORA_REQUIRES_DATA_DESCR_PARAM},{OraHelper.ORA_CONTAINER_ID_PARAM},{OraHelper.ORA_TENANT_PARAM},{OraHelper.ORA_ID_PARAM})";
                OraHelper.ExecuteNonQuery(context, CommandType.Text, sql, oraParams);
            }
            else
            {
                // Reached only when the probe matched. It sets the remaining columns and rewrites
                // the XML ones.
                sql = "UPDATE DataDomain SET " +
                    $"Name={OraHelper.ORA_NAME_PARAM}, Description={OraHelper.ORA_DESCRIPTION_PARAM}, DataType={OraHelper.ORA_DATA_TYPE_PARAM}, ControlType={OraHelper.ORA_CONTROL_TYPE_PARAM}, DataSourceType={OraHelper.ORA_SOURCE_TYPE_PARAM}, " +
                    "DataSourceXml=" + OraHelper.NvlXmlParam(OraHelper.ORA_DATA_SOURCE_CONFIGURATION_XML_PARAM, persistibleObject.DataSourceConfigurationXml) + "," +
                    "ConfigurationXml=" + OraHelper.NvlXmlParam(OraHelper.ORA_CONFIGURATION_XML_PARAM, persistibleObject.Configuration) + "," +
                    "ConstraintsXml=" + OraHelper.NvlXmlParam(OraHelper.ORA_CONSTRAINTS_XML_PARAM, CreateConstraintsXml(persistibleObject)) +
                    $", RequiresDataDescr={OraHelper.ORA_REQUIRES_DATA_DESCR_PARAM}, ContainerId={OraHelper.ORA_CONTAINER_ID_PARAM} WHERE TenantId={OraHelper.ORA_TENANT_PARAM} AND Id={OraHelper.ORA_ID_PARAM}";
                OraHelper.ExecuteNonQuery(context, CommandType.Text, sql, oraParams);
            }
            OraHelper.DisposeOraParams(oraParams);
        }

        /// <summary>
        /// Writes one DataDomainEntry keyed by tenant, domain id and key as Name. Insert adds a row
        /// with CreateDate set to the current UTC time. Otherwise it replaces the matching row's
        /// description. Ids and key are formatted into the text, and only the description is bound.
        /// </summary>
        protected override void UpdateTemplateDataDomainCache(DataDomain domain, string key, string description, bool insert, DataAccessContext context)
        {

            string cmdText;
            if (insert)
            {
                    cmdText = "INSERT INTO DataDomainEntry( TenantId, DataDomainId, Name, Description, CreateDate) VALUES('{0}', '{1}', '{2}', :description, {3})";
                cmdText = string.Format(cmdText, TenantId, domain.Id, DataAccessHelper.StringClean(key, 256), DataAccessHelper.ForDateTimeOffset(TimestampFactory.Instance.UTCNow));
            }
            else
            {
                    cmdText = "UPDATE DataDomainEntry SET Description = :description WHERE TenantId='{0}' AND DataDomainId = '{1}' AND Name = '{2}'";
                // This template has no {3}, so string.Format ignores the timestamp and CreateDate
                // is left unchanged.
                cmdText = string.Format(cmdText, TenantId, domain.Id, DataAccessHelper.StringClean(key, 256), DataAccessHelper.ForDateTimeOffset(TimestampFactory.Instance.UTCNow));
            }
            // The CLOB is created on the connection extracted from the context, holding the
            // description after StringClean.
            var parameters = new OracleParameter[] { new OracleParameter(":description", OracleDbType.Clob) { Direction = ParameterDirection.Input, Value = OracleHelperParameterCache.ToOracleClob(DataAccessHelper.StringClean(description), new global::Oracle.DataAccess.Types.OracleClob(OraHelper.ExtractConnection(context))) } };
            // The parameter is disposed even when ExecuteNonQuery throws.
            try
            {
                OraHelper.ExecuteNonQuery(context, CommandType.Text, cmdText, parameters);
            }
            finally
            {
                OraHelper.DisposeOraParams(parameters);
            }
        }


        protected override bool IsFKViolation(DbException exc)
        {
            // Requires an OracleException. For any other DbException the as-cast yields null, and
            // reading Number throws a NullReferenceException.
            return (exc as OracleException).Number == 2291;
        }


        #endregion Protected Methods

        #endregion Methods
    }
}
