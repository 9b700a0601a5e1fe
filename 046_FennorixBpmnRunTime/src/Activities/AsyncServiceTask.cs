/*
 * Hands the current step to a bot and suspends the flow thread until the bot reports back. Execute
 * loads the configured bot and stores a bot job for the current step in WaitingLocking status. It
 * can also push a notification to the bot's queue, and then leaves the thread Waiting with a delay
 * taken from the bot's timeout. EvaluateWait later reads that job back by step: an Executed job
 * resumes on the standard connectors, a Failed or expired one on the "_TimeOut" connector, and
 * otherwise the thread keeps waiting. A missing job counts as done, and the job is dropped once
 * the thread resumes.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Fennorix.Bpmn.RunTime.Properties;
using Qframework.Common;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;
using System.Threading;


namespace Fennorix.Bpmn.RunTime.Activities
{
    [ManageData]
    public class AsyncServiceTask : StepBase
    {
        public AsyncServiceTask()
            : base(new AsyncServiceTaskConfiguration())
        {
        }

        /// <summary>
        /// Every path returns null, so the step never moves on from here. What matters is the
        /// thread status it leaves behind: Waiting on success, and Failed when no bot is set or the
        /// notification cannot be sent.
        /// </summary>
        public override FlowStepConnection Execute(FlowThread thread, System.Guid tenantId)
        {
            var configuration = (AsyncServiceTaskConfiguration)Configuration;

            // An empty BotId means no bot was chosen, so the else branch fails the thread with the
            // TaskNotConfigured message.
            if (configuration.BotId != Guid.Empty)
            {
                Bot bot = new Bot() { Id = configuration.BotId };

                Fennorix.DataLayer.Templates.BotDataAdapters.IBotDataAdapter botDataAdapter = DataAdapterFactory.Instance.GetBotDataAdapter(tenantId);
                botDataAdapter.Fill(bot, ReadContext);

                // The job is keyed to thread.CurrentStep, which is how EvaluateWait finds it again
                // through GetBotJob; it is stored before any notification is attempted.
                BotJob botJob = new BotJob(thread.CurrentStep, bot, BotJobStatus.WaitingLocking);

                botDataAdapter.UpdateBotJob(botJob, WriteContext);

                if (bot.Notification != null)
                {
                    // Parameters of the parent templates of this flow's template version are
                    // combined with the bot's own parameters and the configured mappings to build
                    // the notification.
                    List<TemplateParameter> botJobParameters = DataAdapterFactory.Instance.GetTemplateParameterDataAdapter(tenantId).
                       GetParentsTemplateParameters(thread.Flow.TemplateVersion, ReadContext);

                    Steps.RunTime.StepBot.BotJobNotification notification = Fennorix.Steps.RunTime.StepBot.CreateNotification(
                        configuration.BotId, configuration.ParameterMappings, bot.Parameters, thread.CurrentStep, botJobParameters);

                    try
                    {
                        // Only the NServiceBus type sends anything; for any other type the
                        // notification is built but not sent, and the thread still goes on to
                        // wait.
                        if (bot.Notification.NotificationType == BotNotificationType.NServiceBus)
                        {
                            Fennorix.Steps.RunTime.StepBot.SendNotification(bot.Notification.QueuePath, notification);
                        }
                    }
                    catch (Exception exc)
                    {
                        // A send failure fails the thread and returns at once, so no delay is set;
                        // a TechnicalException only goes into the thread's error text, while other
                        // exceptions are also traced.
                        thread.ThreadStatus = ThreadStatus.Failed;

                        string errorMessage = string.Format(
                            Fennorix.Bpmn.RunTime.Properties.Resources.ResourceManager.GetString("BotNotificationError", Thread.CurrentThread.CurrentCulture),
                            thread.CurrentStep.Name,
                            exc.Message);

                        thread.ErrorMessage.AppendLine(errorMessage);

                        if (!(exc is TechnicalException))
                        {
                            Tracer.Instance.Trace(errorMessage, exc);
                        }

                        return null;
                    }
                }

                // Calcular tiempo de espera del timeout

                if (bot.Timeout != null)
                {
                    TimeInfo timeoutInfo = SerializationUtility.XmlToObject<TimeInfo>(bot.Timeout.OuterXml);

                    DateTime waitTime = StepSynchronization.GetDateToWait(thread.CurrentStep, timeoutInfo);

                    DateTime currentTime = TimestampFactory.Instance.UTCNow;

                    // A DateTime.MinValue from GetDateToWait means no deadline and waits
                    // indefinitely, and a deadline already past gives zero delay. Otherwise the
                    // delay is the time left: a deadline of 10:05 UTC checked at 10:00 UTC gives
                    // five minutes.
                    if (waitTime == DateTime.MinValue)
                    {
                        thread.Delay = TimeSpan.MaxValue;
                    }
                    else if(waitTime < currentTime)
                    {
                        thread.Delay = TimeSpan.Zero;
                    }
                    else
                    {
                        thread.Delay = waitTime.Subtract(currentTime);
                    }
                }
                else
                {
                    thread.Delay = TimeSpan.MaxValue;
                }

                thread.ThreadStatus = ThreadStatus.Waiting;

                return null;
            }
            else
            {
                thread.ThreadStatus = ThreadStatus.Failed;

                thread.ErrorMessage.AppendLine(String.Format(Fennorix.Bpmn.RunTime.Properties.Resources.ResourceManager.GetString("TaskNotConfigured", Thread.CurrentThread.CurrentCulture), thread.CurrentStep.Name));

                return null;
            }
        }

        /// <summary>
        /// Resolves a waiting thread from the bot job stored for its step, returning the connection
        /// to follow, or null while the thread must keep waiting.
        /// </summary>
        public override FlowStepConnection EvaluateWait(FlowThread thread, Guid tenantId)
        {
            FlowStepConnection connection = null;

            Fennorix.DataLayer.Templates.BotDataAdapters.IBotDataAdapter botDataAdapter = DataAdapterFactory.Instance.GetBotDataAdapter(tenantId);

            BotJob botJob = botDataAdapter.GetBotJob(thread.CurrentStep, WriteContext);

            // A null job means nothing is stored for this step, and the else branch resumes the
            // thread on the standard connectors.
            if (botJob != null)
            {
                switch (botJob.Status)
                {
                    case BotJobStatus.Executed:

                        thread.ThreadStatus = ThreadStatus.Executing;
                        thread.Delay = TimeSpan.Zero;
                        connection = new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());

                        break;

                    // A failed job adds its message, if it has one, and leaves through "_TimeOut",
                    // the same connector used when the deadline passes.
                    case BotJobStatus.Failed:

                        if (!String.IsNullOrEmpty(botJob.Message))
                        {
                            thread.ErrorMessage.AppendLine(botJob.Message);
                        }

                        thread.ThreadStatus = ThreadStatus.Executing;
                        thread.Delay = TimeSpan.Zero;
                        connection = new FlowStepConnection("_TimeOut");

                        break;

                    default:

                        // Any other status means the bot has not finished, so the bot is reloaded
                        // to check its timeout against the current time.
                        Bot bot = botJob.Bot;
                        botDataAdapter.Fill(bot, ReadContext);

                        if (bot.Timeout == null)
                        {
                            thread.ThreadStatus = ThreadStatus.Waiting;
                            thread.Delay = TimeSpan.MaxValue;
                            connection = null;
                        }
                        else
                        {
                            TimeInfo timeoutInfo = SerializationUtility.XmlToObject<TimeInfo>(bot.Timeout.OuterXml);

                            DateTime waitTime = StepSynchronization.GetDateToWait(thread.CurrentStep, timeoutInfo);

                            if(waitTime == DateTime.MinValue)
                            {
                                // Unlike Execute, this maps MinValue to DateTime.MaxValue, so the
                                // comparison below never times out and the delay runs to the end
                                // of the calendar.
                                waitTime = DateTime.MaxValue;
                            }

                            DateTime currentTime = TimestampFactory.Instance.UTCNow;

                            // The check is strict, so a deadline equal to the current time still
                            // waits, with zero delay.
                            if (waitTime < currentTime)
                            {
                                thread.ThreadStatus = ThreadStatus.Executing;
                                thread.Delay = TimeSpan.Zero;
                                connection = new FlowStepConnection("_TimeOut");
                            }
                            else
                            {
                                thread.ThreadStatus = ThreadStatus.Waiting;
                                thread.Delay = waitTime.Subtract(currentTime);
                                connection = null;
                            }
                        }

                        break;
                }

                // Eliminar el bot job en caso de que no siga esperando

                if(thread.ThreadStatus == ThreadStatus.Executing)
                {
                    // Only a thread that resumes drops its job; a thread that keeps waiting keeps
                    // the job, so the next evaluation can read it again.
                    botDataAdapter.DropBotJob(botJob.Step, WriteContext);
                }                
            }
            else
            {
                thread.ThreadStatus = ThreadStatus.Executing;
                thread.Delay = TimeSpan.Zero;
                connection = new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }

            return connection;
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            CurrentExecutionPoints = 2m;
        }
    }
}
