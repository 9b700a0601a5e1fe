/*
 * Saves and loads bot templates in Oracle. UpdateImplementation serializes the bot's parameters,
 * scope, notification and timeout to XML text and binds them with the other fields. It then runs
 * an update, and runs an insert with the same parameters when the bot is new or the update
 * affected no row. GetParentsBots reads the bots attached to a package path through
 * TEMPLATESPARENT, selects the four XML columns through DataAccessHelper, and maps each row with
 * ReadBot.
 */
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using System;
using System.Collections.Generic;
using System.Data;
using Oracle.DataAccess.Client;
using Fennorix.DataLayer.Oracle;
using Qframework.Common;

namespace Fennorix.DataLayer.Templates.BotDataAdapters
{
    public class BotDataAdapterOra : BotDataAdapter
    {
        #region Protected Classes

        /// <summary>
        /// Performs the update implementation of a Bot
        /// </summary>
        /// <param name="persistibleObject">the instance of the Bot</param>
        /// <param name="context">The necessary security and audit information.</param>
        protected override void UpdateImplementation(Bot persistibleObject, DataAccessContext context)
        {
            // An empty Id marks a new bot. It gets a fresh Guid before the parameters are built,
            // so strId carries the new value into the insert.
            bool insert = persistibleObject.Id == Guid.Empty;
            
            //if inserting a Bot, create a new Id for the Bot
            if (insert)
            {
                persistibleObject.Id = Guid.NewGuid();
            }
            
            // XML Serialization
            string strParameters;
            // Each XML-backed member becomes XML text or null. Null members reach NvlXmlParam and
            // NvlXml as null.
            if (persistibleObject.Parameters == null)
            {
                strParameters = null;
            }
            else
            {
                // Parameters and Scope reuse the XML writers of the template integration and
                // template version adapters.
                strParameters = TemplateIntegrationDataAdapters.TemplateIntegrationDataAdapter.GetXmlFromParameters(persistibleObject.Parameters);
            }
            
            string strScope;
            if (persistibleObject.Scope == null)
            {
                strScope = null;
            }
            else
            {
                strScope = TemplateVersionDataAdapters.TemplateVersionDataAdapter.GetXmlFromScope(persistibleObject.Scope);
            }

            string strNotification;
            if (persistibleObject.Notification == null)
            {
                strNotification = null;
            }
            else
            {
                strNotification = SerializationUtility.ObjectToXmlString(persistibleObject.Notification);
            }

            string strTimeout;
            if (persistibleObject.Timeout == null)
            {
                // Timeout is stored as its OuterXml, which includes the node's own markup.
                strTimeout = null;
            }
            else
                strTimeout = persistibleObject.Timeout.OuterXml;
           
            // SQL Command
            string cmdText;
            OracleParameter[] parameters = null;
            try
            {
                // Each NvlXmlParam result is a text fragment for the statement, and NvlXml creates
                // the parameter for the same name. The fragment and the parameter for a field must
                // use one name, and the fragments appear in the order Parameters, Scope,
                // Notification, Timeout.
                string oStrParameters = OraHelper.NvlXmlParam("strParameters", strParameters);
                string oStrScope = OraHelper.NvlXmlParam("strScope", strScope);
                string oStrNotification = OraHelper.NvlXmlParam("strNotification", strNotification);
                string oStrTimeout = OraHelper.NvlXmlParam("strTimeout", strTimeout);
                // strName is bound as a Varchar2 of size 256. Description is bound as a CLOB
                // filled from a CLOB obtained for this context.
                parameters = new[]{new OracleParameter("strName", OracleDbType.Varchar2, 256, persistibleObject.Name, ParameterDirection.Input)
                            , new OracleParameter("strDescription", OracleDbType.Clob, Fennorix.DataLayer.Oracle.OracleHelperParameterCache.ToOracleClob(persistibleObject.Description, OraHelper.GetClob(context)), ParameterDirection.Input)
                            , new OracleParameter("strExecutableBy", OracleDbType.Char, persistibleObject.ExecutableBy == Guid.Empty ? null : Convert.ToString(persistibleObject.ExecutableBy), ParameterDirection.Input) // imposto null se all mi scrivono come null
                            ,OraHelper.NvlXml("strParameters", strParameters, context)
                            ,OraHelper.NvlXml("strScope", strScope, context)
                            ,OraHelper.NvlXml("strNotification", strNotification, context)
                            ,OraHelper.NvlXml("strTimeout", strTimeout, context)
                            ,new OracleParameter("strContainerId", OracleDbType.Char, Convert.ToString(persistibleObject.PackageId), ParameterDirection.Input)
                            ,new OracleParameter("strTenantId", OracleDbType.Char, Convert.ToString(TenantId), ParameterDirection.Input)
                            ,new OracleParameter("strId", OracleDbType.Char, Convert.ToString(persistibleObject.Id), ParameterDirection.Input)
                };

                // The update runs first. If it affects fewer than one row, for example because the
                // Id is set but no row is stored under it, insert becomes true and the insert
                // below runs.
                if (insert == false)
                {
                    //update
                    cmdText = @"~0~" + oStrParameters + @",~0~" + oStrScope + @",~0~" + oStrNotification + @",~0~" + oStrTimeout + @",~0~";
                    insert = OraHelper.ExecuteNonQuery(context, CommandType.Text, cmdText, parameters) < 1;
                }

                // New bots, and existing bots that the update did not find, are inserted with the
                // same parameter array.
                if (insert)
                {
                    //Insert
                    cmdText = @"~0~" + oStrParameters + @"~0~" + oStrScope + @"~0~" + oStrNotification + @"~0~" + oStrTimeout + @",~0~";
                    OraHelper.ExecuteNonQuery(context, CommandType.Text, cmdText, parameters);
                }
            }
            finally
            {
                // Runs whether either statement succeeded or threw.
                OraHelper.DisposeOraParams(parameters);
            }
        }

        public override List<Bot> GetParentsBots(PackageBase packageBase, DataAccessContext context)
        {
            List<Bot> botList = new List<Bot>();
            Bot bot;

            const string xmlParametersField = "PARAMETERS";
            const string xmlScopeField = "SCOPE";
            const string xmlNotificationField = "NOTIFICATION";
            const string xmlTimeoutField = "TIMEOUT";

            // The four XML columns are selected through SelectXmlField, each aliased to its own
            // name, alongside BOTTEMPLATES.*. Bots are joined to their container in
            // TEMPLATESPARENT, and both tables are filtered by tenant.
            string commandText = "SELECT BOTTEMPLATES.*, " 
                                                + DataAccessHelper.SelectXmlField(xmlParametersField, xmlParametersField) + ", "
                                                + DataAccessHelper.SelectXmlField(xmlScopeField, xmlScopeField) + @", "
                                                + DataAccessHelper.SelectXmlField(xmlNotificationField, xmlNotificationField) + @", "
                                                + DataAccessHelper.SelectXmlField(xmlTimeoutField, xmlTimeoutField) 
                                                + @" FROM BOTTEMPLATES INNER JOIN TEMPLATESPARENT ON BOTTEMPLATES.CONTAINER_ID = TEMPLATESPARENT.TEMPLATEPARENT_ID 
                                                    WHERE TEMPLATESPARENT.PACKAGEPATH_ID = '{0}' AND TEMPLATESPARENT.TENANT_ID = '{1}' AND BOTTEMPLATES.TENANT_ID = '{1}'";

            // {0} takes the package id, and {1} takes the tenant id, which is used for both
            // tables.
            string query = String.Format(@commandText, packageBase.Id, TenantId);

            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(query, context))
            {
                // A null reader gives an empty list, and no order is requested, so rows come back
                // in whatever order the database returns them.
                if (reader != null)
                {
                    while (reader.Read())
                    {
                        bot = new Bot();
                        ReadBot(bot, reader);
                        botList.Add(bot);
                    }
                }
            }

            return botList;
        }
        #endregion
    }
}
