/*
 * Tests that the package list queries (my tasks, my notifications, my actions, all my actions, all
 * actions to anyone) and the package task-load statistic show the flows started here. Each test
 * builds a template version, starts flows through FlowRunTests.Start under names beginning with
 * this instance's random prefix, and asks for lists through Request, whose filter keeps only those
 * flows. That keeps out rows from other tests that share the Host collection's database. Reminder
 * actions are written straight into the flow_step_action tables. Every query goes through
 * FlowRunTests.Run, which hands the lambda the id that PackageLists, StatisticsAction or the
 * gateway is built with.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.Backend.BusinessActionsGateway.Lists;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BackEnd.BusinessActions.Statistics;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.BackEnd.BusinessActions;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Xunit;
using static Fennorix.Flows.Tests.FlowRunTests;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// The lists of the tasks and actions of flows started in the test, as the administrator.
    /// </summary>
    [Collection("Host")]
    public class ListsTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own
        /// 32-digit hex prefix and its flow names cannot collide with another test's names.
        /// </summary>
        private readonly string prefix = Guid.NewGuid().ToString("N");

        /// <summary>
        /// The prefix goes in front of the name so that Request's filter finds the flow. The name
        /// given ("A", "B") is what the assertions see after the prefix.
        /// </summary>
        private Guid Start(TemplateVersionBuilder version, string name)
        {
            return FlowRunTests.Start(version, "1", prefix + name).FlowId;
        }

        /// <summary>
        /// Columns come back in the order given, which is the order of each row's ItemArray in the
        /// assertions. With no columns, as in Request(), the request is used only for counts and
        /// for RecordsCount.
        /// </summary>
        private PackageListRequest Request(params string[] columns)
        {
            return new PackageListRequest
            {
                ColumnsToRetrieve = columns.Select(c => new ColumnDescriptionBase(c)).ToList(),
                Filters = new List<FilterCondition> { new FilterCondition("FlowName", ListFilterOperator.StartsWith, prefix) }
            };
        }

        /// <summary>
        /// A notification to the role Responder, then a user task for it.
        /// </summary>
        private static TemplateVersionBuilder NoticeThenReview()
        {
            // Start leads to Notice, and Notice leads to Review. Review continues on any single
            // final response, and its only final response is OK.
            var version = new TemplateVersionBuilder();
            var start = version.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var notice = version.AddStep("Notice", typeof(Fennorix.Bpmn.RunTime.Activities.UserNotificationTask), new UserNotificationTaskConfiguration { Subject = "Notice" });
            var task = new UserTaskConfiguration { ContinueBehavior = MultiResponseContinueBehavior.Any };
            task.FinalResponses.Add("OK");
            var review = version.AddStep("Review", typeof(Fennorix.Bpmn.RunTime.Activities.UserTask), task);
            version.Connect(start, notice);
            version.Connect(notice, review);
            version.Save();
            // The addressees are written after Save, one row at position 0 for each of the two
            // steps, both for the builder's Responder role.
            using (var context = new DataAccessContext())
            {
                foreach (Guid step in new[] { notice, review })
                    DataAccessHelper.ExecuteNonQuery("INSERT INTO template_step_addressee (step_id, position, role_id) VALUES (@step, 0, @role)", context,
                        DataAccessHelper.CreateParameter(context, "step", step), DataAccessHelper.CreateParameter(context, "role", version.Responder));
            }
            return version;
        }

        [Fact]
        public void MyTasksListTheTasksOfTheFlowsStartedFilteredSortedAndPagedAndNotTheirNotifications()
        {
            // Two flows of the same version give two Review tasks and two Notice notifications.
            var version = NoticeThenReview();
            Start(version, "A");
            Start(version, "B");

            PackageListRequest request = Request("FlowName", "TaskName");
            // Sorted descending, the order is prefix+"B" then prefix+"A". With one row per page,
            // page 2 holds only flow A's task.
            request.SortConditions = new List<SortCondition> { new SortCondition("FlowName", SortDirection.Descending) };
            request.PageSize = 1;
            request.PageToRetrieve = 2;
            ListResponse page = Run(id => new PackageLists(id).GetMyTasks(request));
            // RecordsCount counts every matching row, not just the one on the page.
            Assert.Equal(2, page.RecordsCount);
            Assert.Equal(new object[] { prefix + "A", "Review" }, page.ListData.Rows.Cast<DataRow>().Single().ItemArray);
            // A fresh request without paging counts both tasks.
            Assert.Equal(2, Run(id => new PackageLists(id).GetMyTasksCount(Request())));
            ListResponse notifications = Run(id => new PackageLists(id).GetMyNotifications(Request("TaskName")));
            // Each flow adds one notification, so two Notice rows come back, and no Review rows.
            Assert.Equal(new[] { "Notice", "Notice" }, notifications.ListData.Rows.Cast<DataRow>().Select(r => r[0]));
        }

        /// <summary>
        /// A reminder action on the flow's step, addressed to the user; gives its addressee row's id.
        /// </summary>
        private static Guid AddReminder(Guid flowId, Guid stepId, Guid userId)
        {
            // actionId keys the action, and toId keys its addressee row. The latter is the
            // ActionToId the lists return.
            Guid actionId = Guid.NewGuid(), toId = Guid.NewGuid();
            using (var context = new DataAccessContext())
            {
                DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_step_action (id, flow_step_id, flow_id, action_type) VALUES (@id, @step, @flow, @type)", context,
                    DataAccessHelper.CreateParameter(context, "id", actionId), DataAccessHelper.CreateParameter(context, "step", stepId),
                    DataAccessHelper.CreateParameter(context, "flow", flowId), DataAccessHelper.CreateParameter(context, "type", (int)ActionType.Remind));
                // The subject is fixed as 'Reminder', and time_read is left unset, so the action
                // counts as unread.
                DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_step_action_to (id, flow_step_action_id, user_id, subject) VALUES (@id, @action, @user, 'Reminder')", context,
                    DataAccessHelper.CreateParameter(context, "id", toId), DataAccessHelper.CreateParameter(context, "action", actionId),
                    DataAccessHelper.CreateParameter(context, "user", userId));
            }
            return toId;
        }

        [Fact]
        public void MyActionsListTheActionsAddressedToMeUntilRead()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            Guid flowId = Start(version, "Reminded");
            // The reminder is attached to the flow step that waits at the user task.
            Guid stepId = WaitingTask(flowId).FlowStepId;
            Guid toId = AddReminder(flowId, stepId, AdministratorId);

            DataRow row = Run(id => new PackageLists(id).GetMyActions(Request("ActionToId", "ActionClass", "ActionToSubject", "TaskName"))).ListData.Rows.Cast<DataRow>().Single();
            // The expected TaskName is "Review", so the Standard template's user task carries that
            // name.
            Assert.Equal(new object[] { toId, (int)ActionType.Remind, "Reminder", "Review" }, row.ItemArray);

            // Once time_read is set, the action leaves GetMyActions but is still counted by
            // GetAllMyActions.
            using (var context = new DataAccessContext())
                DataAccessHelper.ExecuteNonQuery("UPDATE flow_step_action_to SET time_read = now() WHERE id = @id", context, DataAccessHelper.CreateParameter(context, "id", toId));
            Assert.Empty(Run(id => new PackageLists(id).GetMyActions(Request("ActionToId"))).ListData.Rows);
            Assert.Equal(1, Run(id => new PackageLists(id).GetAllMyActions(Request("ActionToId"))).RecordsCount);
        }

        [Fact]
        public void AllActionsToListTheActionsAddressedToAnotherUserToo()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            Guid flowId = Start(version, "Delegated");
            Guid stepId = WaitingTask(flowId).FlowStepId;
            // The addressee is a new random user, so only a list that is not limited to the caller
            // can show the row.
            Guid toId = AddReminder(flowId, stepId, Guid.NewGuid());

            var gateway = new PackageListsGateway();
            // The gateway must be initialized with the run's id before it is queried.
            ListResponse all = Run(id => { gateway.Initialize(id); return gateway.GetAllActionsTo(Request("ActionToId")); });
            Assert.Equal(toId, all.ListData.Rows.Cast<DataRow>().Single()[0]);
        }

        [Fact]
        public void ThePackagesTaskLoadCountsTheTaskOfAFlowStarted()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            // The load sums TaskCount over the administrator's rows for the root package.
            Func<int> load = () => Run(id => new StatisticsAction(id).GetPackageTaskLoadById(NewPackageRequest.RootPackageId))
                .Where(l => l.UserId == AdministratorId).Sum(l => l.TaskCount);
            // The root package also holds flows from other tests, so the test checks the increase
            // and not an absolute count.
            int before = load();
            Start(version, "Loaded");
            Assert.Equal(before + 1, load());
        }
    }
}
