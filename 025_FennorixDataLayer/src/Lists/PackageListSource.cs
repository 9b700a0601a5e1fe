using System.Collections.Generic;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// Where the rows of one kind of list come from: the tables, the condition every row meets,
    /// the column of their package, the condition that makes them the user's own, the condition
    /// of current rows, and the SQL expression of each column (named as ListColumnType names it).
    /// </summary>
    public class PackageListSource
    {
        public string From { get; set; }
        public string Where { get; set; }
        public string PackageColumn { get; set; }
        public string UserCondition { get; set; }
        public string CurrentCondition { get; set; }
        public string WorkQueueCondition { get; set; }
        public string DefaultSort { get; set; }
        public Dictionary<string, string> Columns { get; set; }

        private static readonly Dictionary<string, string> FlowColumns = new Dictionary<string, string>
        {
            { "FlowId", "f.id" },
            { "FlowCorrelativeId", "f.correlative_id" },
            { "FlowNumber", "f.correlative_id" },
            { "FlowName", "f.name" },
            { "FlowDescription", "f.description" },
            { "FlowStarterUser", "(SELECT u.name FROM app_user u WHERE u.id = f.started_by)" },
            { "FlowStartDate", "f.started_at" },
            { "CreationDateTime", "f.started_at" },
            { "FlowImportance", "f.importance" },
            { "FlowFlag", "f.flag" },
            { "FlowProgress", "f.progress" },
            { "FlowStatus", "f.status" },
            { "FlowEndDate", "f.finished_at" },
            { "TemplateId", "f.package_id" },
            { "PackageId", "f.package_id" },
            { "TemplateVersionId", "f.template_version_id" }
        };

        private static Dictionary<string, string> With(Dictionary<string, string> more)
        {
            var columns = new Dictionary<string, string>(FlowColumns);
            foreach (var column in more)
                columns[column.Key] = column.Value;
            return columns;
        }

        private static readonly Dictionary<string, string> TaskColumns = new Dictionary<string, string>
        {
            { "TaskId", "s.id" },
            { "FlowStepId", "s.id" },
            { "TaskName", "s.name" },
            { "TaskDescription", "s.description" },
            { "TaskStatus", "s.status" },
            { "StepStatus", "s.status" },
            { "TaskTimeStarted", "s.started_at" },
            { "TaskCreationDateTime", "s.started_at" },
            { "TaskTimeEnded", "s.finished_at" },
            { "TaskTemplateStepId", "s.template_step_id" }
        };

        private static readonly Dictionary<string, string> TaskToColumns = new Dictionary<string, string>(TaskColumns)
        {
            { "TaskToId", "t.id" },
            { "TaskToUserId", "t.user_id" },
            { "TaskToUser", "(SELECT u.name FROM app_user u WHERE u.id = t.user_id)" },
            { "TaskToWorkQueueId", "t.work_queue_id" },
            { "TaskToStatus", "t.status" },
            { "StepToStatus", "t.status" },
            { "TaskToResponse", "t.response_key" },
            { "TaskToResponded", "t.responded_at" },
            { "ResponseDateTime", "t.responded_at" },
            { "CreationDateRaw", "s.started_at" }
        };

        /// <summary>
        /// The flows of the packages; the user's own are those the user started.
        /// </summary>
        public static readonly PackageListSource Flows = new PackageListSource
        {
            From = "flow f",
            Where = "f.tenant_id = @tenant",
            PackageColumn = "f.package_id",
            UserCondition = "f.started_by = @user",
            CurrentCondition = "f.finished_at IS NULL",
            DefaultSort = "f.started_at DESC",
            Columns = FlowColumns
        };

        /// <summary>
        /// The steps of a kind (task, action or notification) of the flows; the user's own are
        /// those addressed to the user.
        /// </summary>
        public static PackageListSource Steps(string stepKind)
        {
            return new PackageListSource
            {
                From = "flow_step s JOIN flow f ON f.id = s.flow_id",
                Where = "s.tenant_id = @tenant AND s.step_kind = '" + stepKind + "'",
                PackageColumn = "f.package_id",
                UserCondition = "EXISTS (SELECT 1 FROM flow_step_to t WHERE t.flow_step_id = s.id AND t.user_id = @user)",
                CurrentCondition = "s.finished_at IS NULL",
                DefaultSort = "s.started_at DESC",
                Columns = With(TaskColumns)
            };
        }

        /// <summary>
        /// The addressees of the steps of a kind: one row for each user or work queue a step went
        /// to; the current ones are those not yet responded.
        /// </summary>
        public static PackageListSource StepsTo(string stepKind)
        {
            return new PackageListSource
            {
                From = "flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id JOIN flow f ON f.id = s.flow_id",
                Where = "t.tenant_id = @tenant AND s.step_kind = '" + stepKind + "'",
                PackageColumn = "f.package_id",
                UserCondition = "t.user_id = @user",
                CurrentCondition = "t.responded_at IS NULL",
                WorkQueueCondition = "t.work_queue_id = @queue",
                DefaultSort = "s.started_at DESC",
                Columns = With(TaskToColumns)
            };
        }

        /// <summary>
        /// The tasks addressed to a user that were responded.
        /// </summary>
        public static readonly PackageListSource RespondedTasks = new PackageListSource
        {
            From = "flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id JOIN flow f ON f.id = s.flow_id",
            Where = "t.tenant_id = @tenant AND s.step_kind = 'Task' AND t.responded_at IS NOT NULL",
            PackageColumn = "f.package_id",
            UserCondition = "t.user_id = @user",
            DefaultSort = "t.responded_at DESC",
            Columns = With(TaskToColumns)
        };

        /// <summary>
        /// The template versions in production of the packages.
        /// </summary>
        public static readonly PackageListSource TemplateVersions = new PackageListSource
        {
            From = "template_version v",
            Where = "v.tenant_id = @tenant AND v.is_production",
            PackageColumn = "v.package_id",
            UserCondition = "true",
            DefaultSort = "v.name",
            Columns = new Dictionary<string, string>
            {
                { "TemplateVersionId", "v.id" },
                { "TemplateVersionName", "v.name" },
                { "TemplateVersionDescription", "v.description" },
                { "TemplateId", "v.package_id" },
                { "PackageId", "v.package_id" }
            }
        };
    }
}
