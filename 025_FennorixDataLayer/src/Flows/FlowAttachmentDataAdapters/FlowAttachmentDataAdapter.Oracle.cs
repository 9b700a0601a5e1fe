using System;
using System.Data;
using System.Xml.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer.Oracle;
using Fennorix.DataLayer.Properties;
using Oracle.DataAccess.Client;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters
{
    /// <summary>
    /// The steps FlowAttachmentDataAdapterOra takes on the Oracle schema's FLOW_ATTACHMENT and its history
    /// FLOW_ATTACHMENT_HISTORY (the attachment's row as it stood, with HISTORY_DATE).
    /// </summary>
    public partial class FlowAttachmentDataAdapter
    {
        /// <summary>
        /// This list is shared by the history insert's column list and its select, so both stay in
        /// the same order. The history table carries these columns plus HISTORY_DATE.
        /// </summary>
        private const string OracleColumns = "TENANT_ID,FLOW_ID,ID,ATTACH_VERSION,ATTACH_NAME,ATTACH_DESCRIPTION,ATTACH_DATE_MODIFIED,ATTACH_DATE_CREATED," +
            "ATTACH_CREATED_BY,ATTACH_MODIFIED_BY,ATTACH_FILE_SIZE,STORAGE_ID,ATTACH_CHKOT_SIZE,ATTACH_CHKOT_DATE,ATTACH_CHKOT_BY,FLOW_STEP_ID,FLOW_STEP_TO,ATTACH_PROPERTIES,REF_DATA,VER_REF_DATA";

        /// <summary>
        /// Reads an attachment from a FLOW_ATTACHMENT row.
        /// </summary>
        protected void ReadFlowAttachment(FlowAttachment attachment, IDataRecord reader)
        {
            // Ids are stored as text and parsed back, so a malformed value throws FormatException.
            attachment.Id = new Guid(Convert.ToString(reader["ID"]));
            attachment.Name = Convert.ToString(reader["ATTACH_NAME"]);
            attachment.Description = reader["ATTACH_DESCRIPTION"] as string;
            attachment.AttachVersion = Convert.ToInt32(reader["ATTACH_VERSION"]);
            attachment.ContentSize = Convert.ToInt64(reader["ATTACH_FILE_SIZE"]);
            attachment.StorageId = new Guid(Convert.ToString(reader["STORAGE_ID"]));
            // A NULL checkout size reads as 0, while a NULL date or user reads as null.
            attachment.CheckoutContentSize = reader["ATTACH_CHKOT_SIZE"] is DBNull ? 0 : Convert.ToInt64(reader["ATTACH_CHKOT_SIZE"]);
            attachment.CheckoutDate = reader["ATTACH_CHKOT_DATE"] is DBNull ? (DateTime?)null : Convert.ToDateTime(reader["ATTACH_CHKOT_DATE"]);
            attachment.CheckedOutBy = ReadUser(reader["ATTACH_CHKOT_BY"]);
            attachment.TimeCreated = Convert.ToDateTime(reader["ATTACH_DATE_CREATED"]);
            attachment.TimeLastModified = reader["ATTACH_DATE_MODIFIED"] is DBNull ? (DateTime?)null : Convert.ToDateTime(reader["ATTACH_DATE_MODIFIED"]);
            attachment.CreatedBy = ReadUser(reader["ATTACH_CREATED_BY"]);
            attachment.ModifiedBy = ReadUser(reader["ATTACH_MODIFIED_BY"]);
            attachment.FlowStep = reader["FLOW_STEP_ID"] is DBNull ? null : new FlowStep { Id = new Guid(Convert.ToString(reader["FLOW_STEP_ID"])) };
            attachment.FlowStepTo = reader["FLOW_STEP_TO"] is DBNull ? null : new FlowStepTo { Id = new Guid(Convert.ToString(reader["FLOW_STEP_TO"])) };
            attachment.RefDataId = reader["REF_DATA"] is DBNull ? (Guid?)null : new Guid(Convert.ToString(reader["REF_DATA"]));
            attachment.RefDataInstance = reader["VER_REF_DATA"] is DBNull ? (int?)null : Convert.ToInt32(reader["VER_REF_DATA"]);
            // The attachment is marked Unchanged because the object now matches its row.
            attachment.Status = ItemStatus.Unchanged;
        }

        private static User ReadUser(object id)
        {
            return id is DBNull ? null : new User(new Guid(Convert.ToString(id)));
        }

        /// <summary>
        /// Refuses an attachment whose id the tenant's FLOW_ATTACHMENT already holds.
        /// </summary>
        protected static void CheckDuplicateAttachId(FlowAttachment attachment, DataAccessContext context, Guid tenantId)
        {
            // Being static, this method takes the tenant as an argument rather than from TenantId.
            object count = OraHelper.ExecuteScalar(context, CommandType.Text, "select count(*) from " + DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT") + " where TENANT_ID=:TENANT_ID_ and ID=:ID_",
                new OracleParameter("TENANT_ID_", OracleDbType.Char, tenantId.ToString(), ParameterDirection.Input),
                new OracleParameter("ID_", OracleDbType.Char, attachment.Id.ToString(), ParameterDirection.Input));
            // Any existing row throws a TechnicalException whose message is the
            // DuplicateFlowAttachment resource formatted with the id.
            if (Convert.ToInt64(count) > 0)
                throw new TechnicalException(string.Format(Resources.ResourceManager.GetString("DuplicateFlowAttachment"), attachment.Id));
        }

        /// <summary>
        /// Keeps the attachment's stored row, as it stands before its change, in its history.
        /// </summary>
        protected void CreateHistoryRecord(FlowAttachment attachment, DataAccessContext context)
        {
            // This must run before the row is updated, since it copies whatever the row holds.
            // With no matching row, nothing is inserted. HISTORY_DATE is TimestampFactory's
            // current UTC time.
            OraHelper.ExecuteNonQuery(context, CommandType.Text, "insert into " + DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT_HISTORY") + " (HISTORY_DATE," + OracleColumns + ") " +
                "select :HISTORY_DATE," + OracleColumns + " from " + DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT") + " where TENANT_ID=:TENANT_ID_ and ID=:ID_ and FLOW_ID=:FLOW_ID_",
                HistoryParameters(attachment, new OracleParameter("HISTORY_DATE", OracleDbType.Date, OraHelper.DateForParameter(TimestampFactory.Instance.UTCNow), ParameterDirection.Input)));
        }

        /// <summary>
        /// Removes the attachment's latest history record, the one its pending save wrote.
        /// </summary>
        protected void DeleteHistoryEntry(FlowAttachment attachment, DataAccessContext context)
        {
            string history = DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT_HISTORY");
            // Deletes only the newest record for this tenant, id and flow. If several records
            // share that same HISTORY_DATE, they all go.
            OraHelper.ExecuteNonQuery(context, CommandType.Text, "delete from " + history + " where (TENANT_ID,ID,FLOW_ID,HISTORY_DATE) in (select TENANT_ID,ID,FLOW_ID,max(HISTORY_DATE) from " + history +
                " where TENANT_ID=:TENANT_ID_ and ID=:ID_ and FLOW_ID=:FLOW_ID_ group by TENANT_ID,ID,FLOW_ID)", HistoryParameters(attachment));
        }

        /// <summary>
        /// The given parameters go ahead of TENANT_ID_, ID_ and FLOW_ID_, which is the order in
        /// which the statements name them.
        /// </summary>
        private OracleParameter[] HistoryParameters(FlowAttachment attachment, params OracleParameter[] first)
        {
            var parameters = new OracleParameter[first.Length + 3];
            first.CopyTo(parameters, 0);
            parameters[first.Length] = new OracleParameter("TENANT_ID_", OracleDbType.Char, TenantId.ToString(), ParameterDirection.Input);
            parameters[first.Length + 1] = new OracleParameter("ID_", OracleDbType.Char, attachment.Id.ToString(), ParameterDirection.Input);
            // attachment.Flow must be set before this is called.
            parameters[first.Length + 2] = new OracleParameter("FLOW_ID_", OracleDbType.Char, attachment.Flow.Id.ToString(), ParameterDirection.Input);
            return parameters;
        }

        /// <summary>
        /// The properties of the attachment that UpdateProperties stores (its name and description) as XML.
        /// </summary>
        protected static string GetPropertiesXml(FlowAttachment attachment)
        {
            // A null name or description becomes an empty attribute, and the XML is written on a
            // single line.
            return new XElement("Properties", new XAttribute("Name", attachment.Name ?? string.Empty), new XAttribute("Description", attachment.Description ?? string.Empty)).ToString(SaveOptions.DisableFormatting);
        }
    }
}
