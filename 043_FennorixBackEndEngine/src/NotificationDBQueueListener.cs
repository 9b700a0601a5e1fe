/*
 * Runs a background polling loop that reads pending notifications from the database and hands each
 * one to the sender dispatcher. The start method launches the loop on its own thread only when at
 * least one default sender is enabled and the configured interval is positive. The stop method
 * clears the shared flag, which the loop checks on each pass and before each notification. Each
 * pass waits for earlier dispatches, resets timed-out rows, sends the pending ones, drops sent
 * rows, then sleeps for whatever remains of the interval.
 */
#region
using System;
using System.Text;
using System.Threading;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer;
using Fennorix.DataLayer;
using Fennorix.DataLayer.DataAdapters.Engine;
using Fennorix.Common.Managers;
using Fennorix.BusinessLayer.BaseManagers;
using Fennorix.Common.Configuration;
using Fennorix.BusinessLayer.ParentBusinessClasses;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Managers.Engine;

using Qframework.Common;
using Qframework.Common.Exceptions;
#endregion

namespace Fennorix.BackEnd.Engine
{
    static class NotificationDBQueueListener
    {
        /// <summary>
        /// Written by the start and stop methods and read by the worker thread; setting it false
        /// ends the loop only at its next check.
        /// </summary>
        static bool keepProcessingNotification = false;
        static TimeSpan interval;
        public static void StartProcessNotifications()
        {
            // check if there is any sender active
            if (new NotificationAction().GetEnabledDefaultSenders().Count > 0)
            {
                // The value is taken as seconds on the interval assignment below, so 600 gives a
                // ten-minute cycle; zero or a negative value disables processing and only logs a
                // warning.
                int processNotificationsAcceleratorInterval = FennorixSystemConfiguration.Instance.GetSystemParameterInt("ProcessNotificationsAcceleratorInterval", Guid.Empty, 600);
                if (processNotificationsAcceleratorInterval > 0)
                {
                    keepProcessingNotification = true;
                    interval = TimeSpan.FromSeconds(processNotificationsAcceleratorInterval);
                    // A background thread does not keep the process alive when the foreground
                    // threads end.
                    Thread run = new Thread(() => ProcessNotifications()) { IsBackground = true, Name = "DBNotificationQueueProcessing" };
                    run.Start();
                }
                else
                {
                    string msg = Properties.Resources.ResourceManager.GetString("ConfigurationWarningEngineWillNotProcessPendingNotifications", Thread.CurrentThread.CurrentCulture);
                    Tracer.Instance.Trace(msg, TraceLevel.Warning);
                }
            }
        }

        /// <summary>
        /// Makes the UI culture match the thread culture so resource lookups on this thread follow
        /// the configured culture.
        /// </summary>
        private static void ProcessNotifications()
        {
            // change the current culture to use the subsystem settings.
            if (Thread.CurrentThread.CurrentUICulture != Thread.CurrentThread.CurrentCulture)  Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

            while (keepProcessingNotification)
            {
                // Ejecutar la lógica
                DateTime startTime = TimestampFactory.Instance.Now;
                try
                {
                    // check if there are items not progressed
                    SenderNotificationDispatcher.Instance.WaitForPendingNotificationsToBeDispatched();
                    // Runs after in-flight dispatches have finished and before the pending list is
                    // read.
                    DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().ResetTimedOutNotifications();

                    // get the content
                    foreach (SenderNotification notification in DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().GetPendingNotifications())
                    {

                        // check if we have stop
                        if (!keepProcessingNotification)  return;

                        // Transform Item
                        NotificationMessageRequest newNotification = SenderNotificationDispatcher.Instance.TransformItem(notification);
                        // Process Notification
                        try
                        {
                            SenderNotificationDispatcher.Instance.ProcessNotificationSend(newNotification);
                        }
                        catch (Exception e3)
                        {
                            // A failure on one notification is logged with its ids and the rest of
                            // the batch still runs.
                            Tracer.Instance.Trace(string.Format("HandleException with NotificationId:{0} and TenantId:{1}", notification.NotificationId, notification.TenantId), e3);
                        }

                        // Check status to wait for some time
                        if (!SenderNotificationDispatcher.Instance.AreDispatchersAvailable)
                        {
                            // show the warning
                            Tracer.Instance.Trace(Properties.Resources.NoSenderAvailable, TraceLevel.Info);
                            // With no dispatcher available, pauses five minutes and abandons the
                            // rest of this batch; sent rows are still dropped afterwards.
                            Thread.Sleep(TimeSpan.FromMinutes(5));
                            break;
                        }
                    }

                    // Drop the sent notifications
                    DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().DropSentNotifications();
                }
                catch (Exception exception)
                {
                    // TechnicalException is not traced here, but every failure still causes the
                    // one-minute pause.
                    if (!(exception is TechnicalException))
                    {
                        Tracer.Instance.Trace(exception);
                    }
                    Thread.Sleep(TimeSpan.FromMinutes(1));
                }

                // check for next interval to run
                TimeSpan actionExecutionTime = TimestampFactory.Instance.Now.Subtract(startTime);
                // The pauses inside the pass count as elapsed time: with a 600-second interval, a
                // 120-second pass sleeps 480 seconds, while a pass that took 700 seconds gives a
                // negative wait and the next pass starts at once.
                TimeSpan waitTime = interval - actionExecutionTime;

                if (waitTime > TimeSpan.Zero)
                {
                    // execute next occurrency after wait time
                    Thread.Sleep(waitTime);
                }
            }
        }

        /// <summary>
        /// Returns without waiting for the thread, so a sleep or send already under way finishes
        /// first.
        /// </summary>
        public static void StopProcessNotifications()
        {
            keepProcessingNotification = false;
        }
    }
}
