/*
 * Stores agent integration records for Oracle and reads them back, in FENNORIX_AGENTINTEGRATION
 * and FENNORIX_AGENTINTEGRATIONOPVERSION, with every statement scoped to the inherited TenantId.
 * GetParentsIntegrations reads the rows whose ContainerId equals a package's Id and turns each
 * into a TemplateIntegration. UpdateImplementation saves one integration by trying an UPDATE and
 * falling back to an INSERT. UpdateAllImplementation first calls UpdateImplementation, so the
 * integration has its final Id, and then replaces that integration's operation-version rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.DataAccess.Client;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;
using Fennorix.DataLayer.Oracle;
using Qframework.Common.DataLayer;
using CommandType = System.Data.CommandType;

namespace Fennorix.DataLayer.Templates.TemplateIntegrationDataAdapters
{
    /// <summary>
    /// A DataAdapter that is used for integrating operations of an agent into process model. Can be serialized and stored in/retrieved from an XML/BLOB field.
    /// </summary>
    public class TemplateIntegrationDataAdapterOra : TemplateIntegrationDataAdapter
    {
        /// <summary>
        /// returns a list of all incoming integrations of the package/process.
        /// </summary>
        /// <param name="context">The context of data access operation</param>
        /// <param name="package">The package</param>
        /// <returns>List of IntegratedProcess objects</returns>
        public override List<TemplateIntegration> GetParentsIntegrations(PackageBase package, DataAccessContext context)
        {
            TemplateIntegration templateIntegration;
            var parentIntegrations = new List<TemplateIntegration>();

            // Both XML columns are read through DataAccessHelper.SelectXmlField, while package.Id
            // and TenantId are formatted straight into the SQL text.
            string query = "SELECT a." + DataAccessHelper.SelectXmlField("configInfo", "Configuration") +
                           ", a.Id, a.ContainerId, a.Name, a.Description, a.ProdOpName, " +
                           DataAccessHelper.SelectXmlField("integrationInfo", "Configuration") +
                           " FROM FENNORIX_AGENTINTEGRATION a" +
                           string.Format(" WHERE a.ContainerId = '{0}' AND a.TenantId = {1}", package.Id, TenantId);
            query += string.Format(" and TenantId = {0}", TenantId);
            // The using block disposes the reader. Each row becomes one TemplateIntegration,
            // filled by ReadTemplateIntegration, so no matching rows gives an empty list rather
            // than null.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(query, context))
            {
                while (reader.Read())
                {
                    templateIntegration = new TemplateIntegration();
                    ReadTemplateIntegration(templateIntegration, reader);

                    parentIntegrations.Add(templateIntegration);
                }
            }
            return parentIntegrations;
        }
        protected override void UpdateImplementation(TemplateIntegration persistibleObject, DataAccessContext context)
        {
            // An empty Guid marks a new object. It is given a fresh Id here, before the parameters
            // are built, so the AId parameter already holds the value the INSERT will store.
            bool insert = persistibleObject.Id == default(Guid);
            if (insert)
            {
                persistibleObject.Id = Guid.NewGuid();
            }
            // Both XML values go into the SQL as text fragments from OraHelper.NvlXmlParam, which
            // are spliced into the statements below. The matching parameters come from
            // OraHelper.NvlXml inside the array.
            string integrationInfoXml = OraHelper.NvlXmlParam("integrationInfo", GetXmlFromParameters(persistibleObject.Parameters));
            string xmlConfigInfo = OraHelper.NvlXmlParam("configInfo", GetConfigurationXml(persistibleObject));
            // One array serves both the UPDATE and the INSERT. Its order (container, name,
            // description, integration XML, operation name, config XML, tenant, id) matches the
            // order of the placeholders in each statement.
            OracleParameter[] oraParams =
            {
                new OracleParameter("AContainerId", OracleDbType.Char, Convert.ToString(persistibleObject.PackageId),ParameterDirection.Input),
                new OracleParameter("AName", OracleDbType.Varchar2, 256, persistibleObject.Name,ParameterDirection.Input),
                new OracleParameter("ADescription", OracleDbType.Clob, OracleHelperParameterCache.ToOracleClob(persistibleObject.Description, OraHelper.GetClob(context)), ParameterDirection.Input),
                OraHelper.NvlXml("integrationInfo", GetXmlFromParameters(persistibleObject.Parameters), context),
                new OracleParameter("AProdOpName", OracleDbType.Varchar2, 64, persistibleObject.ProductionOperationName,ParameterDirection.Input),
                OraHelper.NvlXml("configInfo", GetConfigurationXml(persistibleObject), context),
                new OracleParameter("ATenantId", OracleDbType.Char, Convert.ToString(TenantId),ParameterDirection.Input),
                new OracleParameter("AId", OracleDbType.Char, Convert.ToString(persistibleObject.Id),ParameterDirection.Input)
            };

            if (!insert)
            {
                string query = "UPDATE FENNORIX_AGENTINTEGRATION SET CONTAINERID=:AContainerId, NAME=:AName, DESCRIPTION=:ADescription, INTEGRATIONINFO="
                               + integrationInfoXml + ", PRODOPNAME=:AProdOpName, CONFIGINFO=" + xmlConfigInfo
                               + " WHERE TENANTID=:ATenantId AND ID=:AId";
                // When the UPDATE affects no rows, insert becomes true and the INSERT below runs.
                // For example, an object that already has an Id but no row for this tenant returns
                // 0, and 0 < 1, so a new row is created under that same Id.
                insert = OraHelper.ExecuteNonQuery(context, CommandType.Text, query, oraParams) < 1;
            }

            if (insert)
            {
                string query = @"INSERT INTO FENNORIX_AGENTINTEGRATION(CONTAINERID, NAME, DESCRIPTION, INTEGRATIONINFO, PRODOPNAME, CONFIGINFO"
                                + ", TENANTID, ID) VALUES (:AContainerId,:AName,:ADescription," + integrationInfoXml
                                + ",:AProdOpName," + xmlConfigInfo + ",:ATenantId,:AId)";
                OraHelper.ExecuteNonQuery(context, CommandType.Text, query, oraParams);
            }

            // The parameters, including the CLOB description, are released only after whichever
            // statements ran.
            OraHelper.DisposeOraParams(oraParams);
        }

        /// <summary>
        /// The integration row is saved first because it may assign persistibleObject.Id, and the
        /// delete and the inserts below key on that Id.
        /// </summary>
        protected override void UpdateAllImplementation(TemplateIntegration persistibleObject, DataAccessContext context)
        {
            // update the integration
            UpdateImplementation(persistibleObject, context);

            // remove all operations for an agent integration
            string query = string.Format("DELETE FROM FENNORIX_AGENTINTEGRATIONOPVERSION WHERE TENANTID={0} AND AGENTINTEGRATIONID='{1}'",
                TenantId, persistibleObject.Id);
            // Every existing operation row for this integration and tenant is deleted before the
            // re-insert, so the table ends up holding only the current OperationVersions. An empty
            // collection leaves no rows at all.
            DataAccessHelper.ExecuteNonQuery(query, context);

            // insert all operations for the agent integration
            foreach (TemplateIntegrationOperation operationVersion in persistibleObject.OperationVersions)
            {
                OracleParameter[] oraParams =
                {
                    new OracleParameter("AContainerId", OracleDbType.Char, Convert.ToString(TenantId),ParameterDirection.Input),
                    new OracleParameter("AName", OracleDbType.Char, Convert.ToString(persistibleObject.Id),ParameterDirection.Input),
                    new OracleParameter("ADescription", OracleDbType.Varchar2, 64, operationVersion.OperationName,ParameterDirection.Input),
                    OraHelper.NvlXml("integrationInfo", operationVersion.OperationInfo, context),
                    new OracleParameter("AProdOpName", OracleDbType.Clob, OracleHelperParameterCache.ToOracleClob(operationVersion.Description, OraHelper.GetClob(context)), ParameterDirection.Input)
                };

                query = "INSERT INTO FENNORIX_AGENTINTEGRATIONOPVERSION(OPVERSIONID, TENANTID, AGENTINTEGRATIONID, OPERATIONAME, OPERATIONINFO, DESCRIPTION"
                                + ") VALUES (newid(),:ATenantId,:AAgentIntegrationId,:AOpNme," + OraHelper.NvlXmlParam("integrationInfo", operationVersion.OperationInfo)
                                + " ,:ADescription)";
                OraHelper.ExecuteNonQuery(context, CommandType.Text, query, oraParams);
                // Each iteration builds its own parameter array and disposes it right after its
                // INSERT.
                OraHelper.DisposeOraParams(oraParams);
            }
        }
    }
}
