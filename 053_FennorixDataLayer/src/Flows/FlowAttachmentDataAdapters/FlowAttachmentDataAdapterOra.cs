/*
 * Reads and writes flow attachment rows in an Oracle database for a single tenant, whose id goes
 * into every statement as TENANT_ID. FillAttachmentsWhen rebuilds a flow's attachment list from a
 * stored procedure's cursor, dated at a given moment. UpdateImplementation persists one attachment
 * according to its ItemStatus: insert when Created, history record plus storage version plus
 * update when Changed, and history record plus property-row delete when Deleted. Restore walks the
 * same three statuses to undo a change, and UpdateAttachmentProperties rewrites only the
 * properties CLOB. Both full writes build their parameter arrays through CreateInsertCmdParms or
 * CreateUpdateCmdParms and dispose them in finally blocks.
 */
using System;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Oracle;
using Fennorix.DataLayer.Properties;
using Fennorix.DataLayer.Storage;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters
{
    /// <summary>
    /// Oracle form of FlowAttachmentDataAdapter; the tenant passed to the constructor scopes every
    /// row it reads or writes.
    /// </summary>
    public class FlowAttachmentDataAdapterOra : FlowAttachmentDataAdapter
    {
        /// <summary>
        /// Insert statement whose twenty placeholders match, in the same order, the twenty entries
        /// built by CreateInsertCmdParms; add or move a column in both places together.
        /// </summary>
        private string insertCommand = "insert into " + DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT") + " " +
                                       @"
					(TENANT_ID,FLOW_ID,ID,ATTACH_VERSION,ATTACH_NAME,ATTACH_DESCRIPTION,ATTACH_DATE_MODIFIED,ATTACH_DATE_CREATED,ATTACH_CREATED_BY,ATTACH_MODIFIED_BY,ATTACH_FILE_SIZE,STORAGE_ID,ATTACH_CHKOT_SIZE,ATTACH_CHKOT_DATE,ATTACH_CHKOT_BY,FLOW_STEP_ID,FLOW_STEP_TO,ATTACH_PROPERTIES,REF_DATA,VER_REF_DATA) " +
                                       "values (:TENANT_ID_,:FLOW_ID_,:ID_,:ATTACH_VERSION,:ATTACH_NAME,:ATTACH_DESCRIPTION,:ATTACH_DATE_MODIFIED,:ATTACH_DATE_CREATED,:ATTACH_CREATED_BY,:ATTACH_MODIFIED_BY,:ATTACH_FILE_SIZE,:STORAGE_ID,:ATTACH_CHKOT_SIZE,:ATTACH_CHKOT_DATE,:ATTACH_CHKOT_BY,:FLOW_STEP_ID,:FLOW_STEP_TO,:ATTACH_PROPERTIES,:REF_DATA,:VER_REF_DATA)";

        /// <summary>
        /// Update statement keyed by tenant, attachment id and flow id, so a row only matches
        /// within its own tenant and flow; its eighteen placeholders appear in the same order as
        /// the array from CreateUpdateCmdParms.
        /// </summary>
        private string updateCommand = "Update " + DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT") + " " +
                                       "set ATTACH_NAME=:ATTACH_NAME,ATTACH_DESCRIPTION=:ATTACH_DESCRIPTION" +
                                       ",ATTACH_DATE_MODIFIED=:ATTACH_DATE_MODIFIED,ATTACH_MODIFIED_BY=:ATTACH_MODIFIED_BY,ATTACH_CHKOT_BY=:ATTACH_CHKOT_BY" +
                                       ",STORAGE_ID=:STORAGE_ID,ATTACH_FILE_SIZE=:ATTACH_FILE_SIZE,ATTACH_CHKOT_SIZE=:ATTACH_CHKOT_SIZE,ATTACH_VERSION=:ATTACH_VERSION" +
                                       ",ATTACH_CHKOT_DATE=:ATTACH_CHKOT_DATE" +
                                       ",FLOW_STEP_ID=:FLOW_STEP_ID,FLOW_STEP_TO=:FLOW_STEP_TO,ATTACH_PROPERTIES=:ATTACH_PROPERTIES" +
                                       ",REF_DATA=:REF_DATA,VER_REF_DATA=:VER_REF_DATA" +
                                       " where TENANT_ID=:TENANT_ID_ and ID=:ID_ and FLOW_ID=:FLOW_ID_";

        public FlowAttachmentDataAdapterOra(Guid tenantId) : base(tenantId)
        {
        }

        /// <summary>
        /// The list is cleared before the query runs, so if reading fails partway the flow keeps
        /// only the rows read before the error.
        /// </summary>
        public override void FillAttachmentsWhen(Fennorix.BusinessLayer.Flows.Flow flow, DateTime dateTime,
            DataAccessContext context)
        {
            OracleDataReader dataReader = null;
            OracleParameter[] parameters = null;
            try
            {
                flow.Attachments.Clear();
                // The ref cursor return value comes first, followed by the flow id, the tenant id
                // and the cut-off date passed through OraHelper.DateForParameter.
                parameters = new OracleParameter[4]
                {
					new OracleParameter("RV", OracleDbType.RefCursor, ParameterDirection.ReturnValue),
                    new OracleParameter("FLOW_ID_", OracleDbType.Char, (object) flow.Id, ParameterDirection.Input),
                    new OracleParameter("TENANT_ID_", OracleDbType.Char, (object) this.TenantId, ParameterDirection.Input),
                    new OracleParameter("DATETIME_", OracleDbType.Date, (object) OraHelper.DateForParameter(dateTime),
                        ParameterDirection.Input)
                };
                dataReader = OraHelper.ExecuteReader(context, CommandType.StoredProcedure, " SAMA.SP_FillAttachmentAt",
                    parameters);
                // Each cursor row becomes a new FlowAttachment bound to this flow and filled by
                // ReadFlowAttachment before it is added.
                while (dataReader.Read())
                {
                    FlowAttachment attachment = new FlowAttachment(flow);
                    this.ReadFlowAttachment(attachment, dataReader);
                    flow.Attachments.Add(attachment);
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether in the query or in reading a row, is wrapped in a
                // TechnicalException whose localized message carries the flow id, with the
                // original as the inner exception.
                throw new TechnicalException(
                    string.Format(
                        Resources.ResourceManager.GetString("Could not retrieve attachments for flow {0}",
                            Thread.CurrentThread.CurrentCulture),
                        (object) flow.Id), ex);
            }
            finally
            {
                // Runs on success and on failure, releasing the reader and then the Oracle
                // parameters.
                DataAccessHelper.DisposeResources((IDataReader) dataReader);
                OraHelper.DisposeOraParams(parameters);
            }
        }

        /// <summary>
        /// Chooses the statement from the attachment's status. Created and Changed leave the item
        /// Unchanged afterwards; Deleted keeps its status; any other status runs no SQL but is
        /// still set to Unchanged.
        /// </summary>
        protected override void UpdateImplementation(FlowAttachment persistibleObject, DataAccessContext context)
        {
            if (persistibleObject.Status == ItemStatus.Created)
            {
                // An id is generated only when none was set, so a caller-supplied id survives and
                // is what the duplicate check tests.
                if (persistibleObject.Id == Guid.Empty)
                    persistibleObject.Id = Guid.NewGuid();
                // Two separate UTCNow reads, so the created and modified times can differ by the
                // gap between the calls. TimeLastModified must be set here because
                // CreateInsertCmdParms reads its Value.
                persistibleObject.TimeLastModified = new DateTime?(TimestampFactory.Instance.UTCNow);
                persistibleObject.TimeCreated = TimestampFactory.Instance.UTCNow;
                // Runs after the id is settled and before the parameters are built, so a duplicate
                // stops the insert before any row is written.
                FlowAttachmentDataAdapter.CheckDuplicateAttachId(persistibleObject, context, this.TenantId);
                OracleParameter[] parameters = this.CreateInsertCmdParms(persistibleObject, context);
                try
                {
                    OraHelper.ExecuteNonQuery(context, CommandType.Text, this.insertCommand, parameters);
                }
                finally
                {
                    OraHelper.DisposeOraParams(parameters);
                }
            }
            else if (persistibleObject.Status == ItemStatus.Changed)
            {
                // The history record is written before the row is overwritten, and GenerateVersion
                // runs before the parameters are built, so any changes it makes to the attachment
                // are included in the update.
                this.CreateHistoryRecord(persistibleObject, context);
                StorageFactory.GetStorage(this.TenantId).GenerateVersion(persistibleObject);
                OracleParameter[] parameters = this.CreateUpdateCmdParms(persistibleObject, context);
                try
                {
                    OraHelper.ExecuteNonQuery(context, CommandType.Text, this.updateCommand, parameters);
                }
                finally
                {
                    OraHelper.DisposeOraParams(parameters);
                }
            }
            else if (persistibleObject.Status == ItemStatus.Deleted)
            {
                this.CreateHistoryRecord(persistibleObject, context);
                // The three entries follow the order of the placeholders in the delete below.
                OracleParameter[] parameters = new OracleParameter[3]
                {
                    new OracleParameter("TENANT_ID_", OracleDbType.Char, (object) this.TenantId.ToString(), ParameterDirection.Input),
                    new OracleParameter("ATTACH_ID_", OracleDbType.Char, (object) persistibleObject.Id.ToString(), ParameterDirection.Input),
                    new OracleParameter("FLOW_ID_", OracleDbType.Char, (object) persistibleObject.Flow.Id.ToString(), ParameterDirection.Input)
                };
                try
                {
                    // Removes this attachment's rows from FLOW_ATTACHMENT_PROPERTY, matched on
                    // tenant, attachment id and flow id.
                    OraHelper.ExecuteNonQuery(context, CommandType.Text,
                        "Delete from " + DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT_PROPERTY") +
                        " where TENANT_ID=:TENANT_ID_ and ATTACH_ID=:ATTACH_ID_ and FLOW_ID=:FLOW_ID_", parameters);
                }
                finally
                {
                    OraHelper.DisposeOraParams(parameters);
                }
            }

            if (persistibleObject.Status != ItemStatus.Deleted)
                persistibleObject.Status = ItemStatus.Unchanged;
        }

        /// <summary>
        /// Rewrites only the ATTACH_PROPERTIES column from GetPropertiesXml, leaving every other
        /// column and the item's status as they were.
        /// </summary>
        public override void UpdateAttachmentProperties(FlowAttachment attachment, DataAccessContext context)
        {
            // Local statement that shadows the updateCommand field; its four placeholders follow
            // the order of the parameter array below.
            string updateCommand = "Update " + DataAccessHelper.StringReservedWord("FLOW_ATTACHMENT") +
                                   " set ATTACH_PROPERTIES=:ATTACH_PROPERTIES where TENANT_ID=:TENANT_ID_ and ID=:ID_ and FLOW_ID=:FLOW_ID_";
            OracleParameter[] parameters = new OracleParameter[4]
            {
                new OracleParameter("ATTACH_PROPERTIES", OracleDbType.Clob,
                    (object) OracleHelperParameterCache.ToOracleClob(FlowAttachmentDataAdapter.GetPropertiesXml(attachment), OraHelper.GetClob(context)), ParameterDirection.Input),
                new OracleParameter("TENANT_ID_", OracleDbType.Char, (object) this.TenantId.ToString(), ParameterDirection.Input),
                new OracleParameter("ID_", OracleDbType.Char, (object) attachment.Id.ToString(), ParameterDirection.Input),
                new OracleParameter("FLOW_ID_", OracleDbType.Char, (object) ((FlowItem) attachment).Flow.Id.ToString(),
                    ParameterDirection.Input)
            };
            try
            {
                OraHelper.ExecuteNonQuery(context, CommandType.Text, updateCommand, parameters);
            }
            finally
            {
                OraHelper.DisposeOraParams(parameters);
            }
        }

        /// <summary>
        /// Reverses a pending change using the same status switch as UpdateImplementation. It does
        /// all work synchronously and returns an already completed task, and it leaves the status
        /// untouched.
        /// </summary>
        protected override Task Restore(FlowAttachment persistibleObject, DataAccessContext context)
        {
            if (persistibleObject.Status == ItemStatus.Created)
            {
                // Removes the history entry before reinserting. No timestamps are set on this
                // path, so TimeLastModified must already hold a value or the insert parameters
                // throw.
                this.DeleteHistoryEntry(persistibleObject, context);
                FlowAttachmentDataAdapter.CheckDuplicateAttachId(persistibleObject, context, this.TenantId);
                OracleParameter[] parameters = this.CreateInsertCmdParms(persistibleObject, context);
                try
                {
                    OraHelper.ExecuteNonQuery(context, CommandType.Text, this.insertCommand, parameters);
                }
                finally
                {
                    OraHelper.DisposeOraParams(parameters);
                }
            }
            else if (persistibleObject.Status == ItemStatus.Changed)
            {
                // The storage rollback runs before the parameters are built, so any changes it
                // makes to the attachment's storage fields are the values written back.
                this.DeleteHistoryEntry(persistibleObject, context);
                StorageFactory.GetStorage(this.TenantId).RollBack(persistibleObject);
                OracleParameter[] parameters = this.CreateUpdateCmdParms(persistibleObject, context);
                try
                {
                    OraHelper.ExecuteNonQuery(context, CommandType.Text, this.updateCommand, parameters);
                }
                finally
                {
                    OraHelper.DisposeOraParams(parameters);
                }
            }
            else if (persistibleObject.Status == ItemStatus.Deleted)
                this.DropImplementation(persistibleObject, context);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds the insert values in the order of the insertCommand placeholders.
        /// ATTACH_MODIFIED_BY takes the creator's id, so a new row starts with creator and modifier
        /// equal. A null member, step or reference id becomes DBNull.
        /// </summary>
        private OracleParameter[] CreateInsertCmdParms(FlowAttachment t, DataAccessContext context)
        {
            DateTime? checkoutDate = t.CheckoutDate;
            // The description and properties each go into a CLOB tied to the context's connection:
            // a new OracleClob for the description and OraHelper.GetClob for the properties XML.
            return new OracleParameter[20]
            {
                new OracleParameter("TENANT_ID_", OracleDbType.Char, (object) Convert.ToString((object) this.TenantId),
                    ParameterDirection.Input),
                new OracleParameter("FLOW_ID_", OracleDbType.Char,
                    (object) Convert.ToString((object) t.Flow.Id), ParameterDirection.Input),
                new OracleParameter("ID_", OracleDbType.Char, (object) Convert.ToString((object) t.Id),
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_VERSION", OracleDbType.Decimal, (object) t.AttachVersion,
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_NAME", OracleDbType.Varchar2, 256, (object) t.Name, ParameterDirection.Input),
                new OracleParameter("ATTACH_DESCRIPTION", OracleDbType.Clob,
                    (object) OracleHelperParameterCache.ToOracleClob(t.Description, new OracleClob(OraHelper.ExtractConnection(context))),
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_DATE_MODIFIED", OracleDbType.Date, (object) OraHelper.DateForParameter(t.TimeLastModified.Value),
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_DATE_CREATED", OracleDbType.Date,
                    (object) OraHelper.DateForParameter(t.TimeCreated), ParameterDirection.Input),
                new OracleParameter("ATTACH_CREATED_BY", OracleDbType.Char,
                    t.CreatedBy == null ? (object) DBNull.Value : ((SecurityMember) t.CreatedBy).Id.ToString(), ParameterDirection.Input),
                new OracleParameter("ATTACH_MODIFIED_BY", OracleDbType.Char,
                    t.CreatedBy == null ? (object) DBNull.Value : ((SecurityMember) t.CreatedBy).Id.ToString(), ParameterDirection.Input),
                new OracleParameter("ATTACH_FILE_SIZE", OracleDbType.Decimal, (object) t.ContentSize,
                    ParameterDirection.Input),
                new OracleParameter("STORAGE_ID", OracleDbType.Char, (object) t.StorageId.ToString(),
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_CHKOT_SIZE", OracleDbType.Decimal, (object) t.CheckoutContentSize,
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_CHKOT_DATE", OracleDbType.Date,
                    (object) (checkoutDate.HasValue ? new DateTime?(OraHelper.DateForParameter(checkoutDate.Value)) : t.CheckoutDate),
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_CHKOT_BY", OracleDbType.Char,
                    t.CheckedOutBy == null ? (object) DBNull.Value : ((SecurityMember) t.CheckedOutBy).Id.ToString(), ParameterDirection.Input),
                new OracleParameter("FLOW_STEP_ID", OracleDbType.Char,
                    t.FlowStep == null ? (object) DBNull.Value : t.FlowStep.Id.ToString(), ParameterDirection.Input),
                new OracleParameter("FLOW_STEP_TO", OracleDbType.Char,
                    t.FlowStepTo == null ? (object) DBNull.Value : t.FlowStepTo.Id.ToString(), ParameterDirection.Input),
                new OracleParameter("ATTACH_PROPERTIES", OracleDbType.Clob,
                    (object) OracleHelperParameterCache.ToOracleClob(FlowAttachmentDataAdapter.GetPropertiesXml(t), OraHelper.GetClob(context)), ParameterDirection.Input),
                new OracleParameter("REF_DATA", OracleDbType.Char,
                    t.RefDataId.HasValue ? (object) t.RefDataId.Value.ToString() : DBNull.Value, ParameterDirection.Input),
                new OracleParameter("VER_REF_DATA", OracleDbType.Decimal,
                    t.RefDataId.HasValue ? (object) t.RefDataInstance.Value : DBNull.Value, ParameterDirection.Input)
            };
        }

        /// <summary>
        /// Builds the update values in the order of the updateCommand placeholders, ending with the
        /// three key values for the where clause. The modified date is the current UTC time at
        /// build time, not the attachment's TimeLastModified, so the stored value and the object
        /// can disagree.
        /// </summary>
        private OracleParameter[] CreateUpdateCmdParms(FlowAttachment t, DataAccessContext context)
        {
            // When RefDataId has a value, RefDataInstance must have one too, because its Value is
            // read without a check; with no RefDataId, both reference columns are written as
            // DBNull.
            return new OracleParameter[18]
            {
                new OracleParameter("ATTACH_NAME", OracleDbType.Char, 256, (object) t.Name, ParameterDirection.Input),
                new OracleParameter("ATTACH_DESCRIPTION", OracleDbType.Clob,
                    (object) OracleHelperParameterCache.ToOracleClob(t.Description, new OracleClob(OraHelper.ExtractConnection(context))), ParameterDirection.Input),
                new OracleParameter("ATTACH_DATE_MODIFIED", OracleDbType.Date,
                    (object) OraHelper.DateForParameter(TimestampFactory.Instance.UTCNow), ParameterDirection.Input),
                new OracleParameter("ATTACH_MODIFIED_BY", OracleDbType.Char,
                    t.ModifiedBy == null ? (object) DBNull.Value : ((SecurityMember) t.ModifiedBy).Id.ToString(), ParameterDirection.Input),
                new OracleParameter("ATTACH_CHKOT_BY", OracleDbType.Char,
                    t.CheckedOutBy == null ? (object) DBNull.Value : ((SecurityMember) t.CheckedOutBy).Id.ToString(), ParameterDirection.Input),
                new OracleParameter("STORAGE_ID", OracleDbType.Char, (object) t.StorageId.ToString(),
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_FILE_SIZE", OracleDbType.Decimal, (object) t.ContentSize,
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_CHKOT_SIZE", OracleDbType.Decimal, (object) t.CheckoutContentSize,
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_VERSION", OracleDbType.Decimal, (object) t.AttachVersion,
                    ParameterDirection.Input),
                new OracleParameter("ATTACH_CHKOT_DATE", OracleDbType.Date,
                    t.CheckoutDate.HasValue ? (object) OraHelper.DateForParameter(t.CheckoutDate.Value) : DBNull.Value,
                    ParameterDirection.Input),
                new OracleParameter("FLOW_STEP_ID", OracleDbType.Char,
                    t.FlowStep == null ? (object) DBNull.Value : t.FlowStep.Id.ToString(), ParameterDirection.Input),
                new OracleParameter("FLOW_STEP_TO", OracleDbType.Char,
                    t.FlowStepTo == null ? (object) DBNull.Value : t.FlowStepTo.Id.ToString(), ParameterDirection.Input),
                new OracleParameter("ATTACH_PROPERTIES", OracleDbType.Clob,
                    (object) OracleHelperParameterCache.ToOracleClob(FlowAttachmentDataAdapter.GetPropertiesXml(t), OraHelper.GetClob(context)), ParameterDirection.Input),
                new OracleParameter("REF_DATA", OracleDbType.Char,
                    t.RefDataId.HasValue ? (object) t.RefDataId.Value.ToString() : DBNull.Value, ParameterDirection.Input),
                new OracleParameter("VER_REF_DATA", OracleDbType.Decimal,
                    t.RefDataId.HasValue ? (object) t.RefDataInstance.Value : DBNull.Value, ParameterDirection.Input),
                new OracleParameter("TENANT_ID_", OracleDbType.Char,
                    (object) System.Convert.ToString((object) this.TenantId), ParameterDirection.Input),
                new OracleParameter("ID_", OracleDbType.Char,
                    (object) t.Id, ParameterDirection.Input),
                new OracleParameter("FLOW_ID_", OracleDbType.Char,
                    (object) t.Flow.Id, ParameterDirection.Input)
            };
        }
    }
}
