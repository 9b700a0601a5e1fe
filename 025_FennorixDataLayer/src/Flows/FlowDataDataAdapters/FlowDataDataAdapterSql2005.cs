/*
 * Loads and saves a flow's data items against SQL Server tables. FillData rebuilds flow.Data from
 * two queries: template data items that have no undeleted Flow.Data row for the flow become new
 * items seeded with the template's default values, and existing rows are read through
 * ReadFlowData. FillDataWhen instead rebuilds the list from the stored rows whose XML holds a date
 * value earlier than a given moment. UpdateData writes the list back using each item's status and
 * then resets every status to None. The two fill methods rethrow any failure as a
 * TechnicalException carrying a localized message with the method name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using Fennorix.BusinessLayer.DataFields;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Properties;
using Fennorix.BusinessLayer;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.DataLayer.DataAccessHelpers;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Flows.FlowDataDataAdapters
{
    public class FlowDataDataAdapterSql2005: FlowDataDataAdapter
    {
        
        public override void FillData(Fennorix.BusinessLayer.Flows.Flow flow, Qframework.Common.DataLayer.DataAccessContext context)
        {
            // Clearing first means the list holds only what the two queries below add, so a
            // repeated call does not duplicate items.
            flow.Data.Clear();

            try
            {
                // Selects the template version's undeleted data items that have no undeleted
                // Flow.Data row for this tenant and flow. Those are the items the flow has never
                // stored.
                using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                    "SELECT DISTINCT T.Id FROM [Template.Data] T" +
                    string.Format(" WHERE T.TemplateId='{0}' AND T.TenantId='{1}'", flow.TemplateVersionId, TenantId) +
                    string.Format(" AND T.Deleted = 0 AND T.Id NOT IN (SELECT TD.TemplateDataId FROM [Flow.Data] TD WHERE TD.TenantId='{0}'", TenantId) +
                    " AND TD.Deleted = 0" +
                    string.Format(" AND TD.TenantId='{0}' AND TD.FlowId='{1}')", TenantId, flow.Id), context))
                {
                    while (reader.Read())
                    {
                        TemplateData templateData = new TemplateData((Guid)reader["Id"]);
                        // FillAll loads the template data item, including its DefaultValues,
                        // through the tenant's template data adapter on the same context.
                        DataAdapterFactory.Instance.GetTemplateDataDataAdapter(TenantId).FillAll(templateData, context);
                        FlowData flowData = new FlowData(flow, templateData);
                        
                        // A new item starts with a copy of every template default value, and with
                        // no values if the template has none.
                        foreach (DataInstance dataInstance in templateData.DefaultValues)
                        {
                            flowData.AddValue(dataInstance.Value);
                        }

                        // The New status makes UpdateData insert a row for this item instead of
                        // updating one.
                        flowData.Status = ItemStatus.New;

                        flow.Data.Add(flowData);
                    }
                }
                // Reads the stored undeleted rows. The first query excluded exactly these template
                // data ids, so no item is created by both loops.
                using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(
                    "SELECT TD.Id, FlowId, TemplateDataId, TD.Deleted, TavXml" +
                    " FROM [Flow.Data] TD" +
                    " WHERE TD.Deleted = 0 "+
                    string.Format(" AND TD.TenantId='{0}' AND FlowId='{1}'", TenantId, flow.Id), context))
                {
                    while (reader.Read())
                    {
                        flow.Data.Add(ReadFlowData(flow, reader, TenantId, context));
                    }
                }
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception. The message template is
                // looked up for the current thread's culture and filled with this method's name.
                throw new TechnicalException(string.Format(Resources.ResourceManager.GetString("SqlExceptionMessage",
                    System.Threading.Thread.CurrentThread.CurrentCulture), MethodBase.GetCurrentMethod().Name), ex);
            }
        }

        public override void FillDataWhen(Flow flow, DateTime dateTime, DataAccessContext context)
        {
            try
            {
                // This runs inside the try, unlike in FillData, but it has the same effect: the
                // result holds only the rows read below.
                flow.Data.Clear();

                // Each XML node matching the filter is converted to DATETIME, and only values
                // earlier than @dateTime are kept. ROW_NUMBER ranks them per TemplateDataId,
                // newest first, so rank 1 is the latest value before the cutoff. For example,
                // values at 10:00 and 12:00 with a cutoff of 11:00 leave only 10:00. A row with no
                // matching node is dropped by the CROSS APPLY, and so are rows whose template data
                // item is deleted.
                using (SqlDataReader reader = SqlHelper.ExecuteReader(context,
                    " WITH FlowData_CTE (Id, FlowId, TemplateDataId, TavXml, LastValue, ValueRank)" +
                    " AS" +
                    " (SELECT FD.Id, FD.FlowId, FD.TemplateDataId, FD.TavXml, CONVERT(DATETIME,TAV.value('.','VARCHAR(50)')) AS LastValue" +
                    " , ROW_NUMBER() OVER (PARTITION BY FD.TemplateDataId ORDER BY CONVERT(DATETIME,TAV.value('.','VARCHAR(50)')) DESC) AS ValueRank" +
                    " FROM [Flow.Data] FD INNER JOIN [Template.Data] TD on FD.TemplateDataId = TD.Id" +
                    " CROSS APPLY FD.TavXml.nodes('//t[@d=213]') AS TavList(TAV)" +
                    " WHERE FlowId = @flowId AND FD.TenantId = @tenantId" +
                    " AND FD.Deleted = 0" +
                    " AND TD.Deleted = 0" +
                    " AND CONVERT(DATETIME,TAV.value('.','VARCHAR(50)')) < @dateTime)" +
                    " SELECT Id, FlowId, TemplateDataId, TavXml, LastValue FROM FlowData_CTE WHERE ValueRank = 1"
                    , new Object[] { flow.Id,  TenantId, dateTime}
                ))
                {
                    while (reader.Read())
                    {
                        flow.Data.Add(ReadFlowData(
                             flow
                           , reader
                           , TenantId
                           , context
                           ));
                    }
                }
            }
            catch (Exception ex)
            {
                throw new TechnicalException(string.Format(Resources.ResourceManager.GetString("SqlExceptionMessage",
                    System.Threading.Thread.CurrentThread.CurrentCulture), MethodBase.GetCurrentMethod().Name), ex);
            }
        }



        public override void UpdateData(
              Flow flow
            , FlowStep currentStep
            , FlowStepTo currentStepTo
            , User user
            , EditActions editAction
            , DataAccessContext context
            )
        {
            // Reorders flow.Data in place by Id, so the statements below run in Id order.
            flow.Data.Sort(
                delegate(FlowData s, FlowData t)
                {
                    return s.Id.CompareTo(t.Id);
                }
            );

            foreach (FlowData flowData in flow.Data)
            {
                // Items with any other status, such as None, produce no statement.
                if (flowData.Status == ItemStatus.Modified)
                {
                    // Copies the stored row into the log before it is overwritten, so the log
                    // keeps the old TavXml. It stamps the UTC now as ValidFrom and an open-ended
                    // ValidUntil. The step, step-to and user ids are written as NULL when absent,
                    // and the step name is cleaned to 256 characters. The edit action is stored as
                    // its byte value, and the flow and template data names come from the joins.
                    DataAccessHelper.ExecuteNonQuery(
                        "INSERT INTO [LOG.Flow.Data] (Id, FlowId, TemplateDataId,  [ValidFrom], [ValidUntil], " +
                            "[StepId.I], [StepToId.I], [UserId.I], [StepName.I], [EditAction.I], [FlowName.U], [TemplateDataName.U]," +
                            " [TavXml.U])" +
                            " SELECT TD.Id, FlowId, TemplateDataId," + DataAccessHelper.SqlString(DataAccessHelper.ForDateTimeOffset(TimestampFactory.Instance.UTCNow)) +
                            ", '9999-12-31', " +
                            (currentStep != null ? "'" + currentStep.FlowStepId.ToString() + "'" : "NULL") +
                            ", " +
                            (currentStepTo != null ? "'" + currentStepTo.FlowStepToId.ToString() + "'" : "NULL") + 
                            ", " +
                            (user != null ? "'" + user.Id.ToString() + "'" : "NULL") +
                            ", " +
                            (currentStep != null ? "'" + DataAccessHelper.StringClean(currentStep.FlowStepName,256) + "'" : "NULL") +
                            ", " +
                            (byte)editAction + 
                            ", F.Name, T.Name, TD.TavXml" +
                            " FROM [Flow.Data] TD" +
                            " INNER JOIN [Flow] F ON F.Id = TD.FlowId INNER JOIN [Template.Data] T ON T.Id = TD.TemplateDataId" +
                            " WHERE TD.TenantId = " + string.Format("'{0}'", TenantId) +
                            " AND TD.Deleted = 0" +
                            " AND FlowId = " + string.Format("'{0}'", flow.Id) +
                            " AND TD.Id = " + "'" + flowData.Id.ToString() + "'",
                       context
                       );

                    // Matches rows by TemplateDataId rather than by flowData.Id, so every
                    // undeleted row of that template data item in this flow receives the new XML.
                    // The data type name is cut to 50 characters.
                    DataAccessHelper.ExecuteNonQuery("UPDATE [Flow.Data] SET" +
                            " [DataTypeName.U] = '" + DataAccessHelper.StringClean(flowData.TemplateData.DataTypeName,50) +
                            "', TavXml = " + DataAccessHelper.StringXml(CreateValuesXml(flowData)) +
                            string.Format(" WHERE TenantId = '{0}' AND FlowId = '{1}' AND Deleted = 0 AND TemplateDataId = '{2}'",
                                TenantId, flow.Id, flowData.TemplateData.Id),
                       context);
             
                }
                else if (flowData.Status == ItemStatus.New)
                {
                    // Stores the new item with Deleted set to 0, which makes it visible to later
                    // FillData calls instead of being recreated from the template.
                    DataAccessHelper.ExecuteNonQuery(
                        string.Format("INSERT INTO [Flow.Data] (TenantId, FlowId, TemplateDataId, [DataTypeName.U], TavXml, Deleted) VALUES ('{0}', '", TenantId) +
                            flow.Id.ToString() +
                            "', '" +
                            flowData.TemplateData.Id.ToString() +
                            "', '" +
                            DataAccessHelper.StringClean(flowData.TemplateData.DataTypeName,50) +
                            "', " +
                            DataAccessHelper.StringXml(CreateValuesXml(flowData)) +
                            ", 0)",
                       context);

                } 
            }

            // This loop is reached only if every statement succeeded, so after a failure the items
            // keep their statuses. Exceptions here are not wrapped in TechnicalException.
            foreach (FlowData flowData in flow.Data)
            {
                flowData.Status = ItemStatus.None;
            }
        }

    }
}
