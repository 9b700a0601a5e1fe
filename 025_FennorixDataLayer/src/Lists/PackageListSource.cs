using System;
using System.Collections.Generic;
using System.Data;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// Where the rows of one kind of list come from: the tables, the condition every row meets,
    /// the column of the template version they belong to, the condition that makes them the
    /// user's own, the condition of current rows, and the SQL expression of each column (named as
    /// ListColumnType names it). Flows and tasks are the flows area's tables (flow, flow_step,
    /// flow_step_to), actions flow_step_action and flow_step_action_to, template versions the
    /// packages area's (package, template_version).
    /// </summary>
    public class PackageListSource
    {
        public string From { get; set; }
        public string Where { get; set; }
        public string VersionColumn { get; set; }
        public string UserCondition { get; set; }
        public string CurrentCondition { get; set; }
        public string WorkQueueCondition { get; set; }
        public string DefaultSort { get; set; }
        public Dictionary<string, string> Columns { get; set; }

        private const string FlowTables = "flow f JOIN template_version tv ON tv.id = f.template_version_id";

        private const string StepToTables = "flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id JOIN " + FlowTables + " ON f.id = s.flow_id";

        private static readonly Dictionary<string, string> FlowColumns = new Dictionary<string, string>
        {
            { "FlowId", "f.id" },
            { "FlowCorrelativeId", "f.correlative_id" },
            { "FlowNumber", "f.correlative_id" },
            { "FlowName", "f.name" },
            { "FlowDescription", "f.description" },
            { "FlowStarterUser", "(SELECT u.name FROM app_user u WHERE u.id = f.starter_user_id)" },
            { "FlowStartDate", "f.time_started" },
            { "CreationDateTime", "f.time_started" },
            { "FlowStatus", "f.status" },
            { "FlowEndDate", "f.time_finished" },
            { "FlowCurrentTemplateStageId", "f.current_stage_id" },
            { "TemplateId", "tv.template_id" },
            { "TemplateName", "(SELECT p.name FROM package p WHERE p.id = tv.template_id)" },
            { "PackageName", "(SELECT p.name FROM package p WHERE p.id = tv.template_id)" },
            { "TemplateVersionId", "f.template_version_id" },
            { "TemplateVersionName", "(SELECT p.name FROM package p WHERE p.id = f.template_version_id)" },
            { "VersionName", "(SELECT p.name FROM package p WHERE p.id = f.template_version_id)" },
            { "StepId", "f.id" },
            { "PackageInstanceReferenceId", "f.correlative_id" },
            { "PackageInstanceName", "f.name" },
            { "PackageInstanceStatus", "f.status" },
            { "PackageInstanceTemplateId", "f.template_version_id" },
            { "PackageInstanceTemplateName", "(SELECT p.name FROM package p WHERE p.id = tv.template_id)" },
            { "PackageTemplateId", "f.template_version_id" },
            { "NodeType", "(SELECT p.package_type FROM package p WHERE p.id = f.template_version_id)" },
            { "Id", "f.id" },
            { "Name", "(SELECT p.name FROM package p WHERE p.id = tv.template_id)" },
            { "PackageId", "f.template_version_id" },
            { "PdfTemplateFilePath", "CAST(NULL AS text)" },
            { "Description", "f.description" },
            { "Creator", "(SELECT u.name FROM app_user u WHERE u.id = f.starter_user_id)" },
            { "Created", "f.time_started" },
            { "FlowProgress", "(SELECT CAST(100 * count(*) FILTER (WHERE s2.status IN (9, 11)) / GREATEST(count(*), 1) AS smallint) FROM flow_step s2 WHERE s2.flow_id = f.id)" },
            { "LastModification", "(SELECT max(t2.time_responded) FROM flow_step_to t2 WHERE t2.flow_id = f.id)" },
            { "LastModify", "(SELECT u.login_name FROM flow_step_to t2 JOIN app_user u ON u.id = t2.user_id WHERE t2.flow_id = f.id AND t2.time_responded IS NOT NULL ORDER BY t2.time_responded DESC LIMIT 1)" },
            { "LastModifyFullname", "(SELECT u.name FROM flow_step_to t2 JOIN app_user u ON u.id = t2.user_id WHERE t2.flow_id = f.id AND t2.time_responded IS NOT NULL ORDER BY t2.time_responded DESC LIMIT 1)" }
        };

        private static readonly Dictionary<string, string> TaskColumns = new Dictionary<string, string>
        {
            { "TaskId", "s.id" },
            { "FlowStepId", "s.id" },
            { "TaskName", "s.name" },
            { "TaskDescription", "s.description" },
            { "TaskStatus", "s.status" },
            { "StepStatus", "s.status" },
            { "TaskTimeStarted", "s.time_started" },
            { "TaskCreationDateTime", "s.time_started" },
            { "CreationDateRaw", "s.time_started" },
            { "TaskTemplateStepId", "s.template_step_id" },
            { "RelatedInstance", "s.id" },
            { "StepTemplateId", "s.template_step_id" },
            { "StepTemplateName", "(SELECT ts.name FROM template_step ts WHERE ts.id = s.template_step_id)" },
            { "State", "s.id" },
            { "TaskType", "s.name" },
            { "Sequence", "s.time_started" }
        };

        private static readonly Dictionary<string, string> TaskToColumns = new Dictionary<string, string>
        {
            { "TaskToId", "t.id" },
            { "TaskToUserId", "t.user_id" },
            { "TaskToUser", "(SELECT u.name FROM app_user u WHERE u.id = t.user_id)" },
            { "TaskToStatus", "t.status" },
            { "StepToStatus", "t.status" },
            { "TaskToProgress", "t.progress" },
            { "TaskToResponse", "t.response_key" },
            { "TaskToResponded", "t.time_responded" },
            { "ResponseDateTime", "t.time_responded" },
            { "RelatedPackageInstance", "t.id" },
            { "FlowStepToId", "t.id" },
            { "StateUniqueId", "t.id" },
            { "TaskHandlerId", "t.user_id" },
            { "Ad", "t.user_id" },
            { "TaskToWorkQueueId", "(SELECT n.id FROM organization_node n WHERE n.id = t.user_id AND n.is_work_queue)" },
            { "Fill6", "t.status" },
            { "LockedById", "t.locked_by" },
            { "TakenBy", "t.locked_by" }
        };

        private static Dictionary<string, string> Merge(params Dictionary<string, string>[] parts)
        {
            var columns = new Dictionary<string, string>();
            foreach (Dictionary<string, string> part in parts)
                foreach (var column in part)
                    columns[column.Key] = column.Value;
            return columns;
        }

        private static readonly Dictionary<string, string> ActionColumns = new Dictionary<string, string>
        {
            { "ActionId", "a.id" },
            { "FlowStepActionId", "a.id" },
            { "ActionClass", "a.action_type" },
            { "ActionType", "a.action_type" },
            { "ActionTimeFired", "a.time_fired" },
            { "ActionAddressees", "(SELECT string_agg(u.name, ', ') FROM flow_step_action_to y JOIN app_user u ON u.id = y.user_id WHERE y.flow_step_action_id = a.id)" }
        };

        private static readonly Dictionary<string, string> ActionToColumns = new Dictionary<string, string>
        {
            { "ActionToId", "x.id" },
            { "ActionToUserId", "x.user_id" },
            { "ActionToUser", "(SELECT u.name FROM app_user u WHERE u.id = x.user_id)" },
            { "ActionToSubject", "x.subject" },
            { "ActionToDispatched", "x.time_dispatched" },
            { "ActionToDelivered", "x.time_delivered" },
            { "ActionToReaded", "x.time_read" }
        };

        /// <summary>
        /// The step class of the user notification task (the id its designer shape carries).
        /// </summary>
        private const string NotificationStep = "s.template_step_id IN (SELECT ts.id FROM template_step ts WHERE ts.step_class_id = 'f5ce371d-10e6-4a60-aa7a-8b156c073842')";

        private static PackageListSource Of(string from, string where, string userCondition, string currentCondition, string defaultSort, params Dictionary<string, string>[] columns)
        {
            return new PackageListSource
            {
                From = from,
                Where = "f.tenant_id = @tenant" + where,
                VersionColumn = "f.template_version_id",
                UserCondition = userCondition,
                CurrentCondition = currentCondition,
                DefaultSort = defaultSort,
                Columns = Merge(columns)
            };
        }

        /// <summary>
        /// The flows of the packages; the user's own are those the user started, the current ones
        /// those not finished.
        /// </summary>
        public static readonly PackageListSource Flows = Of(FlowTables, "", "f.starter_user_id = @user", "f.time_finished IS NULL", "f.time_started DESC", FlowColumns);

        /// <summary>
        /// The steps of a kind of the flows, as the engine records them: notifications are the
        /// steps of user notification tasks, tasks the other steps that went to addressees (their
        /// flow_step_to rows). The user's own steps are those addressed to the user; the current
        /// ones those not finalized.
        /// </summary>
        public static PackageListSource Steps(string stepKind)
        {
            return Of("flow_step s JOIN " + FlowTables + " ON f.id = s.flow_id", KindCondition(stepKind),
                "EXISTS (SELECT 1 FROM flow_step_to t WHERE t.flow_step_id = s.id AND t.user_id = @user)", "s.status NOT IN (9, 11)", "s.time_started DESC",
                FlowColumns, TaskColumns);
        }

        /// <summary>
        /// The addressees of the steps of a kind: one row for each user or work queue a step went
        /// to; the user's own are those addressed to the user or a work queue's the user checked
        /// out; the current ones are those not yet responded nor finalized.
        /// </summary>
        public static PackageListSource StepsTo(string stepKind)
        {
            PackageListSource source = Of(StepToTables, KindCondition(stepKind),
                "(t.user_id = @user OR t.locked_by = @user)", "t.time_responded IS NULL AND t.status NOT IN (16, 19)", "s.time_started DESC", FlowColumns, TaskColumns, TaskToColumns);
            source.WorkQueueCondition = "t.user_id = @queue";
            return source;
        }

        /// <summary>
        /// The tasks addressed to a work queue, as StepsTo's: their user is the one who has taken
        /// the task (its lock holder), none while it waits in the queue.
        /// </summary>
        public static PackageListSource WorkQueueTasks()
        {
            PackageListSource source = StepsTo("Task");
            source.Columns["TaskToUserId"] = "t.locked_by";
            source.Columns["TaskToUser"] = "(SELECT u.name FROM app_user u WHERE u.id = t.locked_by)";
            return source;
        }

        private static string KindCondition(string stepKind)
        {
            return stepKind == "Notification" ? " AND " + NotificationStep
                : " AND EXISTS (SELECT 1 FROM flow_step_to k WHERE k.flow_step_id = s.id) AND NOT " + NotificationStep;
        }

        /// <summary>
        /// The actions fired on the steps of the flows; the user's own are those addressed to the
        /// user, the current ones those some addressee has not read.
        /// </summary>
        public static readonly PackageListSource Actions = Of("flow_step_action a JOIN flow_step s ON s.id = a.flow_step_id JOIN " + FlowTables + " ON f.id = a.flow_id", "",
            "EXISTS (SELECT 1 FROM flow_step_action_to x WHERE x.flow_step_action_id = a.id AND x.user_id = @user)",
            "EXISTS (SELECT 1 FROM flow_step_action_to x WHERE x.flow_step_action_id = a.id AND x.time_read IS NULL)", "a.time_fired DESC",
            FlowColumns, TaskColumns, ActionColumns);

        /// <summary>
        /// The addressees of the actions: one row for each user an action went to; the current
        /// ones are those not read.
        /// </summary>
        public static readonly PackageListSource ActionsTo = Of("flow_step_action_to x JOIN flow_step_action a ON a.id = x.flow_step_action_id JOIN flow_step s ON s.id = a.flow_step_id JOIN " +
            FlowTables + " ON f.id = a.flow_id", "", "x.user_id = @user", "x.time_read IS NULL", "a.time_fired DESC", FlowColumns, TaskColumns, ActionColumns, ActionToColumns);

        /// <summary>
        /// The tasks addressed to a user that were responded.
        /// </summary>
        public static readonly PackageListSource RespondedTasks = Of(StepToTables,
            " AND t.time_responded IS NOT NULL", "t.user_id = @user", null, "t.time_responded DESC", FlowColumns, TaskColumns, TaskToColumns);

        /// <summary>
        /// The production versions of the templates of the packages.
        /// </summary>
        public static readonly PackageListSource TemplateVersions = new PackageListSource
        {
            From = "template t JOIN package v ON v.id = t.production_version_id JOIN package tp ON tp.id = t.id",
            Where = "v.tenant_id = @tenant",
            VersionColumn = "v.id",
            UserCondition = "true",
            DefaultSort = "tp.name",
            Columns = new Dictionary<string, string>
            {
                { "TemplateVersionId", "v.id" },
                { "TemplateVersionName", "v.name" },
                { "VersionName", "v.name" },
                { "TemplateVersionDescription", "v.description" },
                { "TemplateVersionTimeCreated", "v.time_created" },
                { "TemplateId", "t.id" },
                { "TemplateName", "tp.name" },
                { "TemplateDescription", "tp.description" },
                { "PackageName", "tp.name" },
                { "PackageTemplateId", "v.id" },
                { "NodeType", "v.package_type" },
                { "PackageId", "v.id" },
                { "Name", "tp.name" },
                { "PdfTemplateFilePath", "CAST(NULL AS text)" }
            }
        };

        /// <summary>
        /// "column IN (the packages and every package below them)": a version is under its
        /// template, a template under its containers.
        /// </summary>
        public static string InPackages(string column, IEnumerable<Guid> packages, List<IDataParameter> parameters, DataAccessContext context)
        {
            return column + " IN (WITH RECURSIVE below (id) AS (SELECT id FROM package WHERE " + ListItemPermissions.InList("id", packages, parameters, context) +
                   " UNION ALL SELECT p.id FROM package p JOIN below ON p.container_id = below.id) " +
                   "SELECT id FROM below UNION SELECT v.id FROM template_version v WHERE v.template_id IN (SELECT id FROM below))";
        }
    }
}
