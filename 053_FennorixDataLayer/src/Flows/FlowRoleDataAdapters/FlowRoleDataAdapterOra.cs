/*
 * Loads the roles of a flow for the current tenant and writes role history rows. FillRoles first
 * adds template roles of the flow's template version that have no stored flow role yet, marked
 * New. It then adds every stored flow role with its members, marked OldInvalid when empty roles
 * are requested and the role has none, otherwise OldValid, and finally calls
 * FillFlowRolesWithTemplateRoleMembers. FillRolesWhen rebuilds the roles as of a given moment from
 * a stored procedure whose rows may carry member ids as XML. UpdateFlowRoleHistory inserts one
 * history row per call, and both fill methods wrap any error in a TechnicalException.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Oracle;
using Fennorix.DataLayer.Properties;
using Fennorix.DataLayer.Templates.TemplateRoleDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using System;
using System.Data;

namespace Fennorix.DataLayer.Flows.FlowRoleDataAdapters
{
    public class FlowRoleDataAdapterOra : FlowRoleDataAdapter
    {
        /// <summary>
        /// Rebuilds flow.Roles from scratch, so roles taken from the template come before the
        /// stored flow roles in the collection.
        /// </summary>
        public override void FillRoles(Flow flow, bool fillEmptyRoles, DataAccessContext context)
        {
            // Clearing first means calling this again replaces the roles instead of adding
            // duplicates.
            flow.Roles.Clear();
            // Declared outside the try so the finally block can reach it; it stays null if the
            // first query throws.
            IDataReader datareader = null;
            try
            {
                // One template role adapter is fetched per call and reused for every row of both
                // queries.
                ITemplateRoleDataAdapter templateRoleDataAdapter =
                    DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(TenantId);

                // Selects template roles of the flow's template version that have no FlowRoles row
                // for this flow; for example, with template roles A, B and C and only A stored, B
                // and C come back.
                datareader = DataAccessHelper.ExecuteReaderQuery(
                    "SELECT TemplateRoleId FROM fennorix.TemplateRoles WHERE TenantId = '" +
                    TenantId + "' AND TemplateVersionId = '" + flow.TemplateVersionId +
                    "' AND TemplateRoleId NOT IN (SELECT TemplateRoleId FROM fennorix.FlowRoles " +
                    "    WHERE TenantProvidedId = '" + TenantId + "' AND FlowProvidedId = '" + flow.Id + "') ",
                    context);

                while (datareader.Read())
                {
                    var templateRole =
                        new TemplateRole(new Guid(Convert.ToString(datareader["TemplateRoleId"])));
                    // Roles that come only from the template are loaded with FillAll, while stored
                    // roles in the second loop use Fill and get FillAll only when they turn out
                    // empty.
                    templateRoleDataAdapter.FillAll(templateRole, context);
                    var flowRole = new FlowRole(flow, templateRole);
                    // New because no FlowRoles row exists for this role yet.
                    flowRole.Status = ItemStatus.New;
                    flow.Roles.Add(flowRole);
                }
                // The first reader is disposed before the variable is reused; the finally block
                // then disposes whichever reader is current.
                DataAccessHelper.DisposeResources(datareader);

                // Reads every stored flow role of this flow and tenant.
                datareader = DataAccessHelper.ExecuteReaderQuery(
                    "SELECT FlowRoleId, TemplateRoleId FROM fennorix.FlowRoles " +
                    "WHERE TenantProvidedId = '" + TenantId + "' AND FlowProvidedId = '" + flow.Id + "'", context);
                while (datareader.Read())
                {
                    var templateRole =
                        new TemplateRole(new Guid(Convert.ToString(datareader["TemplateRoleId"])));
                    templateRoleDataAdapter.Fill(templateRole, context);
                    var flowRole = new FlowRole(flow, templateRole);
                    // Members are loaded before the empty check below, which depends on
                    // Members.Count.
                    FillFlowRoleMembers(flowRole, context);

                    // With fillEmptyRoles true, a stored role with zero members gets its template
                    // role fully filled and becomes OldInvalid; with fillEmptyRoles false the same
                    // role stays OldValid with no members.
                    if (fillEmptyRoles && flowRole.Members.Count == 0)
                    {
                        templateRoleDataAdapter.FillAll(templateRole, context);
                        flowRole.Status = ItemStatus.OldInvalid;
                    }
                    else flowRole.Status = ItemStatus.OldValid;

                    flow.Roles.Add(flowRole);
                }

                // Runs after both loops so it sees every role that was added.
                FillFlowRolesWithTemplateRoleMembers(flow);
            }
            catch (Exception ex)
            {
                // The message comes from the resources in the current thread's culture, is
                // formatted with the adapter name, and keeps the original exception as the inner
                // exception.
                string message =
                    Resources.ResourceManager.GetString("ErrorInDataAdapter",
                                                        System.Threading.Thread.CurrentThread.CurrentCulture);
                object[] args = { "FlowRoleDataAdapter" };
                throw new TechnicalException(string.Format(message, args), ex);
            }
            finally
            {
                DataAccessHelper.DisposeResources(datareader);
            }
        }

        /// <summary>
        /// Loads the roles as they stood at dateTime. No template-only roles are added, and every
        /// role read is marked OldValid.
        /// </summary>
        public override void FillRolesWhen(Flow flow, DateTime dateTime, DataAccessContext context)
        {
            ITemplateRoleDataAdapter templateRoleDataAdapter =
                DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(TenantId);
            // Used only to fill the users parsed from the MemberIds XML.
            Security.SecurityMemberDataAdapters.ISecurityMemberDataAdapter
                securityMemberDataAdapter = DataAdapterFactory.Instance.GetSecurityMemberDataAdapter(TenantId);

            global::Oracle.DataAccess.Client.OracleDataReader reader = null;
            global::Oracle.DataAccess.Client.OracleParameter[] commandParameters = null;
            try
            {
                flow.Roles.Clear();

                // The first parameter receives the procedure's ref cursor result, and the flow id,
                // tenant id and the date converted by OraHelper.DateForParameter are passed as
                // inputs.
                commandParameters = new[]
                {
                    new global::Oracle.DataAccess.Client.OracleParameter("returnValue",
                    global::Oracle.DataAccess.Client.OracleDbType.RefCursor, ParameterDirection.ReturnValue),
                    new global::Oracle.DataAccess.Client.OracleParameter("flowId",
                    global::Oracle.DataAccess.Client.OracleDbType.Char, flow.Id, ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter("tenantId",
                    global::Oracle.DataAccess.Client.OracleDbType.Char, TenantId, ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter("fillDateTime",
                    global::Oracle.DataAccess.Client.OracleDbType.Date, OraHelper.DateForParameter(dateTime), ParameterDirection.Input)
                };


                reader = OraHelper.ExecuteReader(context, CommandType.StoredProcedure,
                                             "fennorix.pkg_Flow_Get.GetFlowRoles", commandParameters);

                while (reader.Read())
                {
                    var templateRole =
                        new TemplateRole(new Guid(Convert.ToString(reader["TemplateRoleId"])));

                    templateRoleDataAdapter.Fill(templateRole, context);
                    var flowRole = new FlowRole(flow, templateRole);

                    // A null MemberIds falls back to the current members through
                    // FillFlowRoleMembers; otherwise the members come from the XML stored in the
                    // row.
                    if (reader["MemberIds"] is DBNull)
                    {
                        FillFlowRoleMembers(flowRole, context);
                    }
                    else
                    {
                        using (
                            var xmlTextReader =
                                System.Xml.XmlReader.Create(
                                    new System.IO.StringReader(Convert.ToString(reader["MemberIds"])),
                                    XmlHelper.GetReaderSettings()))
                        {
                            // MoveToContent positions on the root element, and each Read then
                            // moves to the next node. With a root holding two Member elements and
                            // nothing between them, two users are added, and the closing root tag
                            // ends the loop because its name is not Member.
                            xmlTextReader.MoveToContent();
                            while (xmlTextReader.Read() && xmlTextReader.Name == "Member")
                            {
                                // Each member is built as a User from its MemberId attribute, and
                                // the attribute must parse as a Guid, then filled through the
                                // security member adapter.
                                var member =
                                    new Fennorix.BusinessLayer.Organization.User(new Guid(xmlTextReader.GetAttribute("MemberId")));
                                securityMemberDataAdapter.Fill(member, context);
                                flowRole.Members.Add(member);
                            }
                        }
                    }

                    // Always OldValid here, unlike FillRoles, which can mark empty roles
                    // OldInvalid.
                    flowRole.Status = ItemStatus.OldValid;
                    flow.Roles.Add(flowRole);
                }
            }
            catch (Exception ex)
            {
                string message =
                    Resources.ResourceManager.GetString("ErrorInDataAdapter",
                                                        System.Threading.Thread.CurrentThread.CurrentCulture);
                object[] args = { "FlowRoleDataAdapter" };
                throw new TechnicalException(string.Format(message, args), ex);
            }
            finally
            {
                // Both the reader and the Oracle parameters are disposed whether the read
                // succeeded or threw.
                DataAccessHelper.DisposeResources(reader);
                OraHelper.DisposeOraParams(commandParameters);
            }
        }

        /// <summary>
        /// Inserts one FlowRoleHistory row. ModifiedDate is the UTC time from TimestampFactory
        /// written into the SQL text, and every other value is bound as a parameter.
        /// </summary>
        protected override void UpdateFlowRoleHistory(FlowRole flowRole, FlowStep currentStep,
            FlowStepTo currentStepTo, string oldMembersXml, Fennorix.BusinessLayer.Organization.User user,
            EditActions editAction, DataAccessContext context)
        {
            string query = "INSERT INTO fennorix.FlowRoleHistory " +
                "(ModifiedDate, TenantProvidedId, FlowProvidedId, FlowRoleId, " +
                "       FlowStepId, FlowStepToId, OldMembers, ModifiedBy, FlowStepName, EditAction) " +
                "VALUES (" + DataAccessHelper.ForDateTimeOffset(TimestampFactory.Instance.UTCNow) +
                ", :TenantProvidedId, :FlowProvidedId, :FlowRoleId, " +
                ":FlowStepId, :FlowStepToId, :OldMembers, :ModifiedBy, :FlowStepName, :EditAction )";

            // A null currentStep, currentStepTo or user gives a null step id, step name, step-to
            // id or ModifiedBy. EditAction is stored as a byte, so Convert.ToByte throws
            // OverflowException for an enum value above 255.
            global::Oracle.DataAccess.Client.OracleParameter[] commandParameters =
            new[]{
                    new global::Oracle.DataAccess.Client.OracleParameter(":TenantProvidedId",
                                                global::Oracle.DataAccess.Client.OracleDbType.Char,
                                                Convert.ToString(TenantId), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":FlowProvidedId",
                                                global::Oracle.DataAccess.Client.OracleDbType.Char,
                                                Convert.ToString(flowRole.Flow.Id), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":FlowRoleId",
                                                global::Oracle.DataAccess.Client.OracleDbType.Char,
                                                Convert.ToString(flowRole.Id), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":FlowStepId",
                                                global::Oracle.DataAccess.Client.OracleDbType.Char,
                                                currentStep == null ? null : Convert.ToString(currentStep.FlowStepId), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":FlowStepToId",
                                                global::Oracle.DataAccess.Client.OracleDbType.Char,
                                                currentStepTo == null ? null : Convert.ToString(currentStepTo.FlowStepToId), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":OldMembers",
                                                global::Oracle.DataAccess.Client.OracleDbType.Clob,
                                                OracleHelperParameterCache.ToOracleClob(oldMembersXml, OraHelper.GetClob(context)), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":ModifiedBy",
                                                global::Oracle.DataAccess.Client.OracleDbType.Char,
                                                user == null ? null : Convert.ToString(user.Id), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":FlowStepName",
                                                global::Oracle.DataAccess.Client.OracleDbType.Char,
                                                currentStep == null ? null : Convert.ToString(currentStep.FlowStepName), ParameterDirection.Input),
                    new global::Oracle.DataAccess.Client.OracleParameter(":EditAction",
                                                global::Oracle.DataAccess.Client.OracleDbType.Byte,
                                                Convert.ToByte((int)editAction), ParameterDirection.Input)
                };

            // There is no catch here, so database errors reach the caller unwrapped; the
            // parameters are still disposed in the finally block.
            try
            {
                OraHelper.ExecuteNonQuery(context, CommandType.Text, query, commandParameters);
            }
            finally
            {
                OraHelper.DisposeOraParams(commandParameters);
            }
        }
    }
}
