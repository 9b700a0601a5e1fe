/*
 * Lists tasks in a work queue, split into tasks nobody has taken and tasks taken by the current
 * user, and lets that user take or leave a task. Both list actions send a list request against the
 * root package that asks for six columns in a fixed order, return every match in one page sorted
 * by Sequence, and rebuild each returned DataRow into a Messages.Task by position. The two lists
 * differ only in their TakenBy filter. Taking and leaving pass the flow, step and recipient ids
 * straight to FlowActions.
 */
using System;
using System.Data;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Common;
using Fennorix.Web.Services.Mvc;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebQueueController : FennorixApiController
    {
        /// <summary>
        /// Both properties build a new actions object over the current SessionManager each time
        /// they are read.
        /// </summary>
        protected PackageActions PackageActions => new PackageActions(SessionManager);
        protected FlowActions FlowActions => new FlowActions(SessionManager);

        #region Unassigned tasks
        
        [HttpGet]
        public async Task<Messages.Task[]> GetUnassignedWorkQueueTasks(Guid workQueueId)
        {

            // Every query is made against NewPackageRequest.RootPackageId with the given work
            // queue id.
            WorkQueueTasksToListRequest request = new WorkQueueTasksToListRequest(NewPackageRequest.RootPackageId, workQueueId);

            // With the page size at Int32.MaxValue and page 1, all matching rows come back in one
            // page.
            request.PageSize = Int32.MaxValue;
            request.PageToRetrieve = 1;

            // Column order here sets the row indexes read below: 0 flow, 1 step, 2 recipient, 3
            // subject, 4 taker (none here), 5 queue. Reordering these breaks the parsing.
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepToId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TakenBy.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));

            // Results come back in ascending Sequence order, so the array keeps queue order.
            request.SortConditions.Add(new SortCondition(ListColumnType.Sequence.ToString(), SortDirection.Asc));
            // The status filter value is the numeric value of StepToStatus.Available, turned into
            // a string.
            request.Filters.Add(new FilterCondition(ListColumnType.StepToStatus.ToString(), ListFilterOperator.Equal, Convert.ToInt32(StepToStatus.Available).ToString()));
            // The Null operator with an empty value keeps only rows whose TakenBy is unset.
            request.Filters.Add(new FilterCondition(ListColumnType.TakenBy.ToString(), ListFilterOperator.Null, string.Empty));

            ListResponse response = await PackageActions.GetWorkQueueTasks(request);
            
            // The array size follows RecordsCount, and the loop reads that many rows from
            // ListData, so an empty result gives an empty array.
            Messages.Task[] tasks = new Messages.Task[response.RecordsCount];

            for (int i = 0; i < response.RecordsCount; i++)
            {
                DataRow row = response.ListData.Rows[i];

                // The TakenBy column is empty here because of the filter: DBNull becomes ""
                // through Convert.ToString, TryParse fails and Guid.Empty is used. The other Guid
                // columns go through Guid.Parse, which throws a FormatException on an empty or
                // malformed value.
                tasks[i] = new Messages.Task(Guid.Parse(Convert.ToString(row[0])), Guid.Parse(Convert.ToString(row[1])), Guid.Parse(Convert.ToString(row[2])), Convert.ToString(row[3]), Guid.TryParse(Convert.ToString(row[4]), out Guid takenBy) ? takenBy : Guid.Empty, Guid.Parse(Convert.ToString(row[5])));
            }
                
            return tasks;
        }

        #endregion

        #region My tasks
        
        [HttpGet]
        public async Task CheckOutTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            // Taking a task is passed straight to FlowActions.TakeTask; this action returns
            // nothing.
            await FlowActions.TakeTask(flowId, taskId, taskToId);
        }

        [HttpPut]
        public async Task CheckInTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            // Leaving a task is passed straight to FlowActions.LeaveTask.
            await FlowActions.LeaveTask(flowId, taskId, taskToId);
        }

        [HttpGet]
        public async Task<Messages.Task[]> GetMyWorkQueueTasks(Guid workQueueId)
        {
            WorkQueueTasksToListRequest request = new WorkQueueTasksToListRequest(NewPackageRequest.RootPackageId, workQueueId);

            request.PageSize = Int32.MaxValue;
            request.PageToRetrieve = 1;

            // These columns keep the same order as the unassigned list, so the index-based parsing
            // below is the same.
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.FlowStepToId.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskName.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TakenBy.ToString()));
            request.ColumnsToRetrieve.Add(new ColumnDescriptionBase(ListColumnType.TaskToWorkQueueId.ToString()));

            request.SortConditions.Add(new SortCondition(ListColumnType.Sequence.ToString(), SortDirection.Asc));
            request.Filters.Add(new FilterCondition(ListColumnType.StepToStatus.ToString(), ListFilterOperator.Equal, Convert.ToInt32(StepToStatus.Available).ToString()));
            // Unlike the unassigned list, this keeps only tasks whose TakenBy equals the session
            // user's id as a string.
            request.Filters.Add(new FilterCondition(ListColumnType.TakenBy.ToString(), ListFilterOperator.Equal, SessionManager.SessionInformation.UserId.ToString()));

            ListResponse response = await PackageActions.GetWorkQueueTasks(request);

            Messages.Task[] tasks = new Messages.Task[response.RecordsCount];

            for (int i = 0; i < response.RecordsCount; i++)
            {
                DataRow row = response.ListData.Rows[i];

                // Here row[4] holds the current user's id, so TryParse yields that id rather than
                // Guid.Empty.
                tasks[i] = new Messages.Task(Guid.Parse(Convert.ToString(row[0])), Guid.Parse(Convert.ToString(row[1])), Guid.Parse(Convert.ToString(row[2])), Convert.ToString(row[3]), Guid.TryParse(Convert.ToString(row[4]), out Guid takenBy) ? takenBy : Guid.Empty, Guid.Parse(Convert.ToString(row[5])));
            }

            return tasks;
        }



        #endregion
    }
}
