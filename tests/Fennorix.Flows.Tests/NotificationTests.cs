using System;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.Engine;
using Fennorix.BusinessLayer;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common.DataLayer;
using Xunit;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// A task reminder is queued, the engine's dispatcher hands it to the SMTP sender service
    /// (its listener started in this process) and the mail reaches the SMTP server.
    /// </summary>
    [Collection("Host")]
    public class NotificationTests
    {
        /// <summary>
        /// These ids must match the administrator, its tenant and the default sender rows in the
        /// test database; the tenant id is also written out as a literal in WorkQueueTests and
        /// BotJobTests.
        /// </summary>
        private static readonly Guid AdministratorId = new Guid("8f1c2d3e-0000-4000-8000-000000000002");
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");
        private static readonly Guid DefaultSenderId = new Guid("8f1c2d3e-0000-4000-8000-000000000101");

        [Fact]
        public void TaskReminderIsSentThroughTheSmtpSenderService()
        {
            // The flow name becomes the mail's subject, which the assertion below reads as
            // "Subject: Reminded".
            Guid notificationId = QueueReminder("Reminded");

            using (var server = new SmtpReceiver())
            using (var listener = new SmtpSenderListener())
            {
                listener.Start();
                // Send drives the dispatcher directly for this one notification, so the listener
                // only has to run while this call sends.
                Send(notificationId);
                listener.Stop();

                // WaitFor is keyed on the reminder's message text set in QueueReminder, so it
                // finds this mail even if the receiver got others.
                string text = server.WaitFor("Please review");
                Assert.Contains("Subject: Reminded", text);
                Assert.Contains("administrator@localhost", text);
                Assert.Contains("Please review", text);
            }
            using (var context = new DataAccessContext())
            {
                // The status is read in a new context after the send. Sent means the dispatcher
                // recorded the delivery, not only the SMTP server receiving it.
                Assert.Equal(NotificationStatus.Sent, DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().GetNotificationStatus(notificationId, false, context));
            }
        }

        /// <summary>
        /// The seeded sender's port changed as the system admin site saves it (its SMTP sender type, its
        /// settings' names): the next mail of the same running sender service goes to the new port.
        /// </summary>
        [Fact]
        public void TheNextMailGoesThroughTheSendersChangedSettings()
        {
            // Both reminders are queued before the listener starts; only the order of the Send
            // calls decides which mail goes out under which settings.
            Guid before = QueueReminder("Before");
            Guid after = QueueReminder("After");

            using (var server = new SmtpReceiver())
            using (var changed = new SmtpReceiver(2526))
            using (var listener = new SmtpSenderListener())
            {
                listener.Start();
                try
                {
                    Send(before);
                    // The settings are saved between the two sends while the same listener runs.
                    // The second mail reaching the receiver on 2526 shows that the running service
                    // rereads the sender's settings.
                    SaveDefaultSender(2526);
                    Send(after);
                }
                finally
                {
                    // This runs in finally so that later tests in the "Host" collection still find
                    // the default sender on 2525, even if a send throws. The first mail here
                    // reaches the parameterless receiver on that port.
                    SaveDefaultSender(2525);
                    listener.Stop();
                }

                Assert.Contains("Subject: Before", server.WaitFor("Subject: Before"));
                Assert.Contains("Subject: After", changed.WaitFor("Subject: After"));
            }
        }

        /// <summary>
        /// Starts a flow on a fresh standard template version, with the administrator as the only
        /// member of the responder role, and queues a reminder on its waiting step. UserId and
        /// TenantId must be in the pipeline variables before the actions run.
        /// </summary>
        private static Guid QueueReminder(string flowName)
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            Guid actionId = Guid.NewGuid();
            var variables = BusinessActionPipelineVariables.AddNew(actionId);
            variables["UserId"] = AdministratorId.ToString();
            variables["TenantId"] = TenantId.ToString();
            var message = new FlowMessage { VersionId = version.VersionId, FlowName = flowName };
            var role = new RoleMessageBase { RoleId = version.Responder };
            role.Members.Add(new SimpleSecurityMemberMessage { Id = AdministratorId });
            message.Roles.Add(role);
            FlowResponse flow = new FlowAction(actionId).StartFlowAsync(message).Result;
            // Single: right after start, the standard version has exactly one waiting step, and
            // that step has exactly one outgoing transition.
            FlowStepMessage task = new OperationAction(actionId).GetFlowWaitingStepsByFlowId(flow.FlowId).Single();
            Guid notificationId = new TaskAction(actionId).SendTaskReminder(new TaskActionRequest
            {
                FlowId = flow.FlowId, FlowStepId = task.FlowStepId, FlowStepToId = task.StepTos.Single().FlowStepToId, Message = "Please review"
            });
            BusinessActionPipelineVariables.Release(actionId);
            return notificationId;
        }

        private static void Send(Guid notificationId)
        {
            // Single throws if the notification is not pending, for example because it was already
            // sent. Other tests' pending notifications are left untouched.
            SenderNotification pending = DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().GetPendingNotifications().Single(n => n.NotificationId == notificationId);
            SenderNotificationDispatcher.Instance.ProcessNotificationSend(SenderNotificationDispatcher.Instance.TransformItem(pending));
        }

        /// <summary>
        /// Saves the whole sender model, not just the port, so every other setting must be
        /// restated. Only TenantId is set for this action.
        /// </summary>
        private static void SaveDefaultSender(int port)
        {
            Guid actionId = Guid.NewGuid();
            BusinessActionPipelineVariables.AddNew(actionId)["TenantId"] = TenantId.ToString();
            new NotificationAction(actionId).UpdateNotificationSender(new NotificationSenderModel
            {
                Id = DefaultSenderId, ServiceName = "Default", Type = SenderType.GenericSmtp, Enabled = true,
                CustomConfig = "{\"Host\":\"127.0.0.1\",\"Port\":" + port + ",\"EnableSsl\":false,\"SystemEmail\":\"notifications@localhost\",\"SystemUserName\":\"Fennorix\"}"
            });
            BusinessActionPipelineVariables.Release(actionId);
        }

        /// <summary>
        /// A user task that the designer marks as sending notifications (in the version's working
        /// copy, then checked in) queues its addressee's mail as it begins, which the dispatcher
        /// sends as the reminder above; one without the flag queues none.
        /// </summary>
        [Fact]
        public void UserTaskThatSendsNotificationsQueuesItsAddresseesMailWithItsSubject()
        {
            Guid userTask;
            // Both versions get the same subject template; only the first is checked out and
            // flagged, and the second stays without the flag.
            var version = TemplateVersionBuilder.Standard(out userTask, "Please review {{FlowName}}");
            version.Save();
            var silent = TemplateVersionBuilder.Standard(out userTask, "Please review {{FlowName}}");
            silent.Save();
            var package = new SimplePackageRequestResponse(version.VersionId);
            // The flag is set on the working copy and takes effect only after check-in. Skipping
            // CheckOut, UpdatePackageTemp or CheckIn leaves the started flow without it.
            FlowRunTests.Run(id => new PackageAction(id).CheckOutPackage(package));
            var workingCopy = (TemplateVersionRequestResponse)FlowRunTests.Run(id => new PackageAction(id).GetPackageTemp(package));
            workingCopy.Steps.Single(s => s.Name == "Review").SendsNotifications = true;
            FlowRunTests.Run(id => new PackageAction(id).UpdatePackageTemp(workingCopy));
            FlowRunTests.Run(id => new PackageAction(id).CheckInPackage(new PackageRequestResponse { PackageId = version.VersionId }));
            FlowResponse flow = FlowRunTests.Start(version, "5", "Notified");
            FlowResponse quiet = FlowRunTests.Start(silent, "5", "Quiet");

            // The pending list is read once, so both assertions see the same snapshot.
            var pending = DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().GetPendingNotifications();
            Assert.DoesNotContain(pending, n => n.FlowId == quiet.FlowId);
            SenderNotification mail = pending.Single(n => n.FlowId == flow.FlowId);
            // {{FlowName}} is replaced by the run's name: "Please review {{FlowName}}" on the flow
            // "Notified" gives "Please review Notified".
            Assert.Equal("Please review Notified", mail.Subject);
            Assert.Equal("administrator@localhost", mail.Email);
            Assert.Contains("Notified", mail.Body);
            Assert.Contains("Review", mail.Body);
        }
    }
}

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// A bot reads its job on a flow step, completes it with data for the flow, and cannot
    /// complete it twice.
    /// </summary>
    [Collection("Host")]
    public class BotJobTests
    {
        private static readonly Guid AdministratorId = new Guid("8f1c2d3e-0000-4000-8000-000000000002");
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");

        /// <summary>
        /// The job is inserted directly as WaitingLocking for a new bot id, so that bot's active
        /// jobs hold only this step.
        /// </summary>
        [Fact]
        public void BotCompletesItsJobWithFlowDataOnce()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            Guid actionId = Guid.NewGuid();
            var variables = BusinessActionPipelineVariables.AddNew(actionId);
            variables["UserId"] = AdministratorId.ToString();
            variables["TenantId"] = TenantId.ToString();
            try
            {
                FlowResponse flow = new FlowAction(actionId).StartFlowAsync(new FlowMessage { VersionId = version.VersionId, FlowName = "Bot" }).Result;
                FlowStepMessage step = new OperationAction(actionId).GetFlowWaitingStepsByFlowId(flow.FlowId).Single();
                Guid botId = Guid.NewGuid();
                using (var context = new DataAccessContext())
                    DataAdapterFactory.Instance.GetBotJobDataAdapter(TenantId).Insert(flow.FlowId, step.FlowStepId, botId, BotJobStatus.WaitingLocking, context);

                var bots = new BotJobAction(actionId);
                Assert.Equal(step.FlowStepId, bots.GetActiveBotJobsById(botId).Single().FlowStepId);
                BotJobMessage job = bots.GetBotJobById(flow.FlowId, step.FlowStepId, botId);
                // Amount is the only value changed, to "77". Completing the job must copy it into
                // the flow's data.
                job.Data.Single(d => d.DataId == version.Amount).Values = new System.Collections.Generic.List<string> { "77" };
                bots.CompleteBotJob(job);

                Assert.Empty(bots.GetActiveBotJobsById(botId));
                Assert.Equal("77", new FlowAction(actionId).GetFlowInfoById(flow.FlowId).Data.Single(d => d.DataId == version.Amount).Values.Single());
                // A second completion of the same job must throw FunctionalException, not
                // overwrite the flow's data again.
                Assert.Throws<Qframework.Common.Exceptions.FunctionalException>(() => bots.CompleteBotJob(job));
            }
            finally
            {
                // Released in finally so the pipeline variables do not outlive a failed assertion.
                BusinessActionPipelineVariables.Release(actionId);
            }
        }
    }
}
