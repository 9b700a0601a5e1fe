/*
 * Rebuilds a flow's role list from SQL Server and records role history for a tenant. FillRoles
 * reads two result sets into flow.Roles. The first gives template-only roles and the second gives
 * roles with stored member associations. It then lets FillFlowRolesWithTemplateRoleMembers finish
 * the whole flow. FillRolesWhen rebuilds the roles as they stood at a given time from history
 * rows, using each row's member XML snapshot when present. UpdateFlowRoleHistory writes one
 * history row holding the previous members as XML.
 */
using System;
using System.Data;

namespace Fennorix.DataLayer.Flows.FlowRoleDataAdapters
{
    public class FlowRoleDataAdapterSql2005 : FlowRoleDataAdapter
    {
        public override void FillRoles(BusinessLayer.Flows.Flow flow, bool fillEmptyRoles, Qframework.Common.DataLayer.DataAccessContext context)
        {
            // Clearing first means roles are replaced, not merged; if a query throws later, the
            // flow keeps only the roles added before the failure.
            flow.Roles.Clear();
            try
            {
                // One template role adapter for the tenant serves every row of both readers.
                Templates.TemplateRoleDataAdapters.ITemplateRoleDataAdapter templateRoleDataAdapter = DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(base.TenantId);
                // The query text is concatenated from resource SQL fragments, with template
                // version, tenant and flow id formatted into the text by string.Format.
                using (IDataReader dataReader = Qframework.Common.DataLayer.DataAccessHelper.ExecuteReaderQuery(Properties.Resources.ExcludeUnLinkedOutstandingFlowRolesSql + string.Format(Properties.Resources.TemplateRoleSql, flow.TemplateVersionId, base.TenantId) + string.Format(Properties.Resources.IncludeUnLinkedRolesSql, base.TenantId) + string.Format(Properties.Resources.FlowRoleSql, base.TenantId, flow.Id), context))
                {
                    while (dataReader.Read())
                    {
                        BusinessLayer.Templates.Items.TemplateRole templateRole = new BusinessLayer.Templates.Items.TemplateRole((Guid)dataReader["TemplateRoleId"]);
                        // Rows from this reader get FillAll, while rows from the second reader get
                        // Fill and only get FillAll when their role ends up empty.
                        templateRoleDataAdapter.FillAll(templateRole, context);
                        BusinessLayer.Flows.FlowRole flowRole = new BusinessLayer.Flows.FlowRole(flow, templateRole);
                        // Unmodified marks these roles as built from the template alone, distinct
                        // from the Fetched or Modified roles of the second reader.
                        flowRole.Status = Qframework.Common.ItemStatus.Unmodified;
                        flow.Roles.Add(flowRole);
                    }
                }
                // This second reader opens only after the first has been disposed, so the two
                // never share the context at once.
                using (IDataReader dataReader = Qframework.Common.DataLayer.DataAccessHelper.ExecuteReaderQuery(Properties.Resources.FlowRoleMemberSql + string.Format(Properties.Resources.FlowRoleMemberAssociationSql, base.TenantId, flow.Id), context))
                {
                    while (dataReader.Read())
                    {
                        BusinessLayer.Templates.Items.TemplateRole templateRole = new BusinessLayer.Templates.Items.TemplateRole((Guid)dataReader["TemplateRoleId"]);
                        templateRoleDataAdapter.Fill(templateRole, context);
                        BusinessLayer.Flows.FlowRole flowRole = new BusinessLayer.Flows.FlowRole(flow, templateRole);
                        // Stored members are loaded before the emptiness check below, which
                        // depends on them.
                        FillFlowRoleMembers(flowRole, context);
                        // For example, with fillEmptyRoles true and zero members the role gets all
                        // template data and becomes Modified; with two members, or with
                        // fillEmptyRoles false, it stays Fetched.
                        if (fillEmptyRoles && flowRole.Members.Count == 0)
                        {
                            templateRoleDataAdapter.FillAll(templateRole, context);
                            flowRole.Status = Qframework.Common.ItemStatus.Modified;
                        }
                        else
                            flowRole.Status = Qframework.Common.ItemStatus.Fetched;
                        flow.Roles.Add(flowRole);
                    }
                }
                // Runs once on the whole flow after both readers are closed.
                this.FillFlowRolesWithTemplateRoleMembers(flow);
            }
            catch (Exception ex)
            {
                // Any failure above is wrapped in a TechnicalException naming the method, with the
                // original exception kept as the inner one.
                throw new Qframework.Common.Exceptions.TechnicalException(string.Format(Properties.Resources.ResourceManager.GetString("ErrorWhileExecuting", System.Threading.Thread.CurrentThread.CurrentCulture), "FillRoles"), ex);
            }
        }

        public override void FillRolesWhen(BusinessLayer.Flows.Flow flow, DateTime dateTime, Qframework.Common.DataLayer.DataAccessContext context)
        {
            // Both adapters are obtained before the try, so a failure here propagates unwrapped.
            Templates.TemplateRoleDataAdapters.ITemplateRoleDataAdapter templateRoleDataAdapter = DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(base.TenantId);
            Security.SecurityMemberDataAdapters.ISecurityMemberDataAdapter securityMemberDataAdapter = DataAdapterFactory.Instance.GetSecurityMemberDataAdapter(base.TenantId);
            try
            {
                flow.Roles.Clear();
                // Flow id, tenant and the point in time go to the helper as separate arguments
                // rather than being formatted into the query text.
                using (System.Data.SqlClient.SqlDataReader sqlDataReader = Qframework.Common.DataLayer.DataAccessHelpers.SqlHelper.ExecuteReader(context, Properties.Resources.FlowRoleHistorySql, flow.Id, base.TenantId, dateTime))
                {
                    while (sqlDataReader.Read())
                    {
                        BusinessLayer.Templates.Items.TemplateRole templateRole = new BusinessLayer.Templates.Items.TemplateRole((Guid)sqlDataReader["TemplateRoleId"]);
                        templateRoleDataAdapter.Fill(templateRole, context);
                        BusinessLayer.Flows.FlowRole flowRole = new BusinessLayer.Flows.FlowRole(flow, templateRole);
                        // A null snapshot means the role's current stored members are used;
                        // otherwise members come only from the XML.
                        if (sqlDataReader["MembersXml"] is DBNull)
                        {
                            FillFlowRoleMembers(flowRole, context);
                        }
                        else
                        {
                            using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(new System.IO.StringReader(Convert.ToString(sqlDataReader["MembersXml"])), Qframework.Common.XmlHelper.GetReaderSettings()))
                            {
                                // MoveToContent positions on the root element, so each Read then
                                // steps to the nodes inside it.
                                xmlReader.MoveToContent();
                                // Reading stops at the first node not named Member, such as the
                                // root's end tag, so members are expected as consecutive Member
                                // nodes.
                                while (xmlReader.Read() && xmlReader.Name == "Member")
                                {
                                    // This sits outside the inner try, so a missing or malformed
                                    // MemberId throws out to the outer catch and aborts the whole
                                    // fill.
                                    Guid id = new Guid(xmlReader.GetAttribute("MemberId"));
                                    string type = xmlReader.GetAttribute("MemberType");
                                    try
                                    {
                                        // Any type value other than "role", including a missing
                                        // one, is treated as a user.
                                        if (type == "role")
                                        {
                                            BusinessLayer.Templates.Items.TemplateRole memberRole = new BusinessLayer.Templates.Items.TemplateRole(id);
                                            templateRoleDataAdapter.Fill(memberRole);
                                            BusinessLayer.Flows.FlowRole member = new BusinessLayer.Flows.FlowRole(flow, memberRole);
                                            flowRole.Members.Add(member);
                                        }
                                        else
                                        {
                                            BusinessLayer.Organization.User user = new BusinessLayer.Organization.User(id);
                                            securityMemberDataAdapter.Fill(user, context);
                                            flowRole.Members.Add(user);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A member that cannot be loaded is logged as a warning
                                        // and skipped, and the remaining members are still read.
                                        string error = string.Format(Properties.Resources.ResourceManager.GetString("ImportFlowRoleErrorMessageFormat", System.Threading.Thread.CurrentThread.CurrentCulture), id.ToString(), type);
                                        Qframework.Common.Tracer.Instance.Trace(ex.Message + error, Qframework.Common.TraceLevel.Warning);
                                    }
                                }
                            }
                        }
                        // Roles rebuilt from history are always Fetched, whether their members
                        // came from XML or the store.
                        flowRole.Status = Qframework.Common.ItemStatus.Fetched;
                        flow.Roles.Add(flowRole);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Qframework.Common.Exceptions.TechnicalException(string.Format(Properties.Resources.ResourceManager.GetString("ErrorWhileExecuting", System.Threading.Thread.CurrentThread.CurrentCulture), "FillRoles"), ex);
            }
        }
        
        protected override void UpdateFlowRoleHistory(BusinessLayer.Flows.FlowRole flowRole, BusinessLayer.Flows.FlowStep currentStep, BusinessLayer.Flows.FlowStepTo currentStepTo, string oldMembersXml, BusinessLayer.Organization.User user, Qframework.Common.EditActions editAction, Qframework.Common.DataLayer.DataAccessContext context)
        {
            // Values are formatted into the SQL text: a null step, step transition or user becomes
            // the literal NULL, the step name is cleaned to at most 256 characters, the timestamp
            // is the factory's current UTC time, and the edit action is stored as its byte value.
            // Nothing here catches exceptions, so they reach the caller unwrapped.
            Qframework.Common.DataLayer.DataAccessHelper.ExecuteNonQuery(Properties.Resources.UpdateFlowRoleHistorySql + string.Format(Properties.Resources.UpdateFlowRoleHistoryValuesSql, base.TenantId, Qframework.Common.DataLayer.DataAccessHelper.SqlString(flowRole.Flow.Id.ToString()), Qframework.Common.DataLayer.DataAccessHelper.SqlString(flowRole.Id.ToString()), Qframework.Common.DataLayer.DataAccessHelper.SqlString(Qframework.Common.DataLayer.DataAccessHelper.ForDateTimeOffset(Qframework.Common.TimestampFactory.Instance.UTCNow)), (currentStep != null) ? Qframework.Common.DataLayer.DataAccessHelper.SqlString(currentStep.FlowStepId.ToString()) : "NULL", (currentStepTo != null) ? Qframework.Common.DataLayer.DataAccessHelper.SqlString(currentStepTo.FlowStepToId.ToString()) : "NULL", Qframework.Common.DataLayer.DataAccessHelper.StringXml(oldMembersXml), (user != null) ? Qframework.Common.DataLayer.DataAccessHelper.SqlString(user.Id.ToString()) : "NULL", (currentStep != null) ? Qframework.Common.DataLayer.DataAccessHelper.SqlString(Qframework.Common.DataLayer.DataAccessHelper.StringClean(currentStep.FlowStepName, 256)) : "NULL", Qframework.Common.DataLayer.DataAccessHelper.SqlString(((byte)editAction).ToString())), context);
        }
    }
}
