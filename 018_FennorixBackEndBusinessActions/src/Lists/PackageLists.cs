using System;
using System.Data;
using Fennorix.Common;
using Qframework.Common;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Lists;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Lists
{
    /// <summary>
    /// The lists of flows, tasks, actions, notifications and template versions of a package, with
    /// the columns, filters, sorting and page of the request. The "My" lists hold the session
    /// user's own rows (the flows the user started, the tasks, notifications and actions addressed
    /// to the user); the lists without "All" hold the current rows only (active flows, tasks not
    /// yet responded, actions not yet read).
    /// </summary>
    public class PackageLists : SessionUserAction
    {
        /// <summary>
        /// Step kind given to Steps and StepsTo, so the same sources serve both tasks and
        /// notifications.
        /// </summary>
        private const string Task = "Task";
        private const string Notification = "Notification";

        public PackageLists(Guid actionId) : base(actionId)
        {
        }

        public ListResponse GetFlows(PackageListRequest req)
        {
            return GetList(PackageListSource.Flows, req, false, false);
        }

        public ListResponse GetMyFlows(PackageListRequest req)
        {
            return GetList(PackageListSource.Flows, req, true, false);
        }

        public ListResponse GetMyTasks(PackageListRequest req)
        {
            return GetList(PackageListSource.StepsTo(Task), req, true, true);
        }

        /// <summary>
        /// Built with the same constraints as GetMyTasks (the session user's rows, current only);
        /// only a count is read, not the rows.
        /// </summary>
        public int GetMyTasksCount(PackageListRequest req)
        {
            PackageListConstraints constraints = Constraints(req, true, true);
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetPackageListDataAdapter(TenantId).GetFlowTaskToCount(constraints, context);
            }
        }

        public ListResponse GetAllMyTasks(PackageListRequest req)
        {
            return GetList(PackageListSource.StepsTo(Task), req, true, false);
        }

        public ListResponse GetMyActions(PackageListRequest req)
        {
            return GetList(PackageListSource.ActionsTo, req, true, true);
        }

        public ListResponse GetAllMyActions(PackageListRequest req)
        {
            return GetList(PackageListSource.ActionsTo, req, true, false);
        }

        public ListResponse GetMyNotifications(PackageListRequest req)
        {
            return GetList(PackageListSource.StepsTo(Notification), req, true, false);
        }

        public ListResponse GetMyRespondedTasks(PackageListRequest req)
        {
            return GetList(PackageListSource.RespondedTasks, req, true, false);
        }

        public ListResponse GetRespondedTasks(PackageListRequest req)
        {
            return GetList(PackageListSource.RespondedTasks, req, false, false);
        }

        public ListResponse GetMyTemplateVersions(PackageListRequest req)
        {
            return GetList(PackageListSource.TemplateVersions, req, false, false);
        }

        public ListResponse GetTemplateVersions(PackageListRequest req)
        {
            return GetList(PackageListSource.TemplateVersions, req, false, false);
        }

        public ListResponse GetTasks(PackageListRequest req)
        {
            return GetList(PackageListSource.Steps(Task), req, false, true);
        }

        public ListResponse GetTasksTo(PackageListRequest req)
        {
            return GetList(PackageListSource.StepsTo(Task), req, false, true);
        }

        public ListResponse GetAllTasks(PackageListRequest req)
        {
            return GetList(PackageListSource.Steps(Task), req, false, false);
        }

        public ListResponse GetAllTasksTo(PackageListRequest req)
        {
            return GetList(PackageListSource.StepsTo(Task), req, false, false);
        }

        public ListResponse GetActions(PackageListRequest req)
        {
            return GetList(PackageListSource.Actions, req, false, true);
        }

        public ListResponse GetActionsTo(PackageListRequest req)
        {
            return GetList(PackageListSource.ActionsTo, req, false, true);
        }

        public ListResponse GetAllActions(PackageListRequest req)
        {
            return GetList(PackageListSource.Actions, req, false, false);
        }

        public ListResponse GetAllActionsTo(PackageListRequest req)
        {
            return GetList(PackageListSource.ActionsTo, req, false, false);
        }

        public ListResponse GetNotifications(PackageListRequest req)
        {
            return GetList(PackageListSource.Steps(Notification), req, false, false);
        }

        public ListResponse GetNotificationsTo(PackageListRequest req)
        {
            return GetList(PackageListSource.StepsTo(Notification), req, false, false);
        }

        /// <summary>
        /// The current tasks addressed to the request's work queue; a task's status is given by its
        /// friendly name, as the portal's work queue page reads it.
        /// </summary>
        public ListResponse GetWorkQueueTasksTo(WorkQueueTasksToListRequest req)
        {
            PackageListConstraints constraints = Constraints(req, false, true);
            constraints.WorkQueueId = req.WorkQueueId;
            ListResponse response = GetList(PackageListSource.WorkQueueTasks(), constraints);
            // The column is looked up by the enum member's name. The indexer gives null when the
            // list has no such column, and then the status is left as stored.
            DataColumn status = response.ListData.Columns[ListColumnType.TaskToStatus.ToString()];
            if (status != null)
            {
                // A column's data type cannot change once it holds data, so the names go into a
                // new string column that then takes the status column's place.
                var name = response.ListData.Columns.Add(status.ColumnName + "Name", typeof(string));
                foreach (DataRow row in response.ListData.Rows)
                    row[name] = GlobalizationHelper.GetFriendlyName((StepToStatus)Convert.ToInt32(row[status]), Fennorix.Common.Properties.Resources.ResourceManager);
                // Order matters: the new column takes the old one's position before the old one is
                // removed. It is renamed only after the removal, since two columns of one table
                // cannot share a name.
                name.SetOrdinal(status.Ordinal);
                response.ListData.Columns.Remove(status);
                name.ColumnName = status.ColumnName;
            }
            return response;
        }

        /// <summary>
        /// The public lists differ only in source and these two flags. mine limits rows to the
        /// session user's; currentOnly keeps only the current rows.
        /// </summary>
        private ListResponse GetList(PackageListSource source, PackageListRequest req, bool mine, bool currentOnly)
        {
            return GetList(source, Constraints(req, mine, currentOnly));
        }

        private ListResponse GetList(PackageListSource source, PackageListConstraints constraints)
        {
            using (var context = new DataAccessContext())
            {
                int count;
                // The adapter gives the table and, through count, the response's RecordsCount.
                var table = DataAdapterFactory.Instance.GetPackageListDataAdapter(TenantId).GetList(source, constraints, out count, context);
                return new ListResponse { ListData = table, RecordsCount = count };
            }
        }

        private PackageListConstraints Constraints(PackageListRequest req, bool mine, bool currentOnly)
        {
            // The user id goes in only for the mine lists; the others pass Guid.Empty in its
            // place.
            PackageListConstraints constraints = ListMessageConverter.ToConstraints(req, PackageList(req.PackageId), mine ? UserId : Guid.Empty);
            constraints.CurrentOnly = currentOnly;
            return constraints;
        }
    }
}
