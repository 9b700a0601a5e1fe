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
    /// flow_step_to), template versions the packages area's (package, template_version).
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
            { "VersionName", "(SELECT p.name FROM package p WHERE p.id = f.template_version_id)" }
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
            { "TaskTemplateStepId", "s.template_step_id" }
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
            { "ResponseDateTime", "t.time_responded" }
        };

        private static Dictionary<string, string> Merge(params Dictionary<string, string>[] parts)
        {
            var columns = new Dictionary<string, string>();
            foreach (Dictionary<string, string> part in parts)
                foreach (var column in part)
                    columns[column.Key] = column.Value;
            return columns;
        }

        /// <summary>
        /// The flows of the packages; the user's own are those the user started, the current ones
        /// those not finished.
        /// </summary>
        public static readonly PackageListSource Flows = new PackageListSource
        {
            From = FlowTables,
            Where = "f.tenant_id = @tenant",
            VersionColumn = "f.template_version_id",
            UserCondition = "f.starter_user_id = @user",
            CurrentCondition = "f.time_finished IS NULL",
            DefaultSort = "f.time_started DESC",
            Columns = FlowColumns
        };

        /// <summary>
        /// The steps of a kind of the flows: tasks are the steps that went to addressees (their
        /// flow_step_to rows); the flows area keeps no actions or notifications, so those lists
        /// are empty. The user's own steps are those addressed to the user; the current ones those
        /// not finalized.
        /// </summary>
        public static PackageListSource Steps(string stepKind)
        {
            return new PackageListSource
            {
                From = "flow_step s JOIN " + FlowTables + " ON f.id = s.flow_id",
                Where = "f.tenant_id = @tenant AND " + KindCondition(stepKind),
                VersionColumn = "f.template_version_id",
                UserCondition = "EXISTS (SELECT 1 FROM flow_step_to t WHERE t.flow_step_id = s.id AND t.user_id = @user)",
                CurrentCondition = "s.status NOT IN (9, 11)",
                DefaultSort = "s.time_started DESC",
                Columns = Merge(FlowColumns, TaskColumns)
            };
        }

        /// <summary>
        /// The addressees of the steps of a kind: one row for each user or work queue a step went
        /// to; the current ones are those not yet responded nor finalized.
        /// </summary>
        public static PackageListSource StepsTo(string stepKind)
        {
            return new PackageListSource
            {
                From = "flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id JOIN " + FlowTables + " ON f.id = s.flow_id",
                Where = "f.tenant_id = @tenant AND " + KindCondition(stepKind),
                VersionColumn = "f.template_version_id",
                UserCondition = "t.user_id = @user",
                CurrentCondition = "t.time_responded IS NULL AND t.status NOT IN (16, 19)",
                WorkQueueCondition = "t.user_id = @queue",
                DefaultSort = "s.time_started DESC",
                Columns = Merge(FlowColumns, TaskColumns, TaskToColumns)
            };
        }

        private static string KindCondition(string stepKind)
        {
            return stepKind == "Task" ? "EXISTS (SELECT 1 FROM flow_step_to k WHERE k.flow_step_id = s.id)" : "false";
        }

        /// <summary>
        /// The tasks addressed to a user that were responded.
        /// </summary>
        public static readonly PackageListSource RespondedTasks = new PackageListSource
        {
            From = "flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id JOIN " + FlowTables + " ON f.id = s.flow_id",
            Where = "f.tenant_id = @tenant AND t.time_responded IS NOT NULL",
            VersionColumn = "f.template_version_id",
            UserCondition = "t.user_id = @user",
            DefaultSort = "t.time_responded DESC",
            Columns = Merge(FlowColumns, TaskColumns, TaskToColumns)
        };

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
                { "PackageName", "tp.name" }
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
