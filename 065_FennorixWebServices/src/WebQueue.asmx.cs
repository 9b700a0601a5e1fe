/*
 * Lists work-queue tasks and forwards check-out and check-in calls for a single task to FlowInfo.
 * Both list methods build the same WorkQueueTasksToListRequest with six columns, sort oldest
 * first, keep only waiting steps, and differ only in the LockedById filter. One list method keeps
 * tasks that have no lock holder, and the other keeps tasks locked by the user in the current
 * session. Each result row is turned into a Messages.Task by reading the columns at the positions
 * in which they were requested.
 */
using System;
using System.ComponentModel;
using System.Web.Services;

using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Lists;
using Qframework.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;

namespace Fennorix.Web.Services
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class WebQueue : WebService
    {
        [WebMethod(EnableSession = true)]
        public Messages.Task[] GetUnassignedWorkQueueTasks(Guid workQueueId)
        {
            // Lists waiting tasks of the queue, oldest first, that nobody has locked.
            var request = new WorkQueueTasksToListRequest(NewPackageRequest.RootPackageId, workQueueId);
            // The order of these six columns fixes the row indexes read below: 0 FlowId, 1
            // FlowStepId, 2 FlowStepToId, 3 TaskName, 4 LockedById, 5 TaskToWorkQueueId.
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepToId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.LockedById.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));

            request.SortConditions.Add(new SortCondition(ListColumnType.CreationDateRaw.ToString(), Qframework.Common.SortDirection.Ascending));
            // The filter compares the Fill6 column against the numeric value of
            // StepToStatus.Waiting, converted to text.
            request.Filters.Add(new FilterCondition(ListColumnType.Fill6.ToString(), Qframework.Common.ListFilterOperator.EqualTo, Convert.ToInt32(StepToStatus.Waiting).ToString()));
            // The IsNull operator needs no operand, so an empty string is passed as the value.
            request.Filters.Add(new FilterCondition(ListColumnType.LockedById.ToString(), Qframework.Common.ListFilterOperator.IsNull, string.Empty));
            // An int.MaxValue page size with page 1 returns every matching task in one page.
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;
            var result = PackageInfo.GetWorkQueueTasksTo(request);
            // The array is sized by RecordsCount, and the loop reads that many rows from ListData.
            Messages.Task[] tasks = new Messages.Task[result.RecordsCount];
            for (int f = 0; f < result.RecordsCount; f++)
            {
                var row = result.ListData.Rows[f];
                // Index 3 is read as text and the other indexes as Guids, so the column list above
                // must keep those types in place; the lock holder is empty until a user locks it.
                tasks[f] = new Messages.Task(new Guid(Convert.ToString(row[0])), new Guid(Convert.ToString(row[1])), new Guid(Convert.ToString(row[2])), Convert.ToString(row[3]), Guid.TryParse(Convert.ToString(row[4]), out Guid lockedById) ? lockedById : Guid.Empty, new Guid(Convert.ToString(row[5])));
            }
            return tasks;
        }
        [WebMethod(EnableSession = true)]
        public void CheckOutTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            // The flow, task and task-to ids are passed as one WorkQueueTaskRequest; check-in
            // below takes the same triple.
            FlowInfo.CheckOutTask(new WorkQueueTaskRequest(flowId, taskId, taskToId));
        }
        [WebMethod(EnableSession = true)]
        public void CheckInTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            FlowInfo.CheckInTask(new WorkQueueTaskRequest(flowId, taskId, taskToId));
        }
        [WebMethod(EnableSession = true)]
        public Messages.Task[] GetMyWorkQueueTasks(Guid workQueueId)
        {
            var request = new WorkQueueTasksToListRequest(NewPackageRequest.RootPackageId, workQueueId);
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepToId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.LockedById.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));
            request.SortConditions.Add(new SortCondition(ListColumnType.CreationDateRaw.ToString(), Qframework.Common.SortDirection.Ascending));
            request.Filters.Add(new FilterCondition(ListColumnType.Fill6.ToString(), Qframework.Common.ListFilterOperator.EqualTo, Convert.ToInt32(StepToStatus.Waiting).ToString()));
            // This filter keeps only tasks whose LockedById equals the user id taken from the
            // current session information, which is the only difference from the unassigned list.
            request.Filters.Add(new FilterCondition(ListColumnType.LockedById.ToString(), Qframework.Common.ListFilterOperator.EqualTo, Qframework.Web.SessionManagement.WebSessionManager.SessionInformation.UserId.ToString()));
            request.PageSize = int.MaxValue;
            request.PageToRetrieve = 1;
            var result = PackageInfo.GetWorkQueueTasksTo(request);
            Messages.Task[] tasks = new Messages.Task[result.RecordsCount];
            for (int f = 0; f < result.RecordsCount; f++)
            {
                var row = result.ListData.Rows[f];
                // The row mapping matches the unassigned list, and an unparsable LockedById
                // becomes Guid.Empty.
                tasks[f] = new Messages.Task(new Guid(Convert.ToString(row[0])), new Guid(Convert.ToString(row[1])), new Guid(Convert.ToString(row[2])), Convert.ToString(row[3]), Guid.TryParse(Convert.ToString(row[4]), out Guid lockedById) ? lockedById : Guid.Empty, new Guid(Convert.ToString(row[5])));
            }
            return tasks;
        }
    }
}
