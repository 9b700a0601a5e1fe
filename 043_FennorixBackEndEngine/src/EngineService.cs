using System;
using System.IO;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Threading;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.Common.Configuration;
using Qframework.BackEnd.Pipeline.Configuration;
using Qframework.Common;
using Qframework.Common.Configuration;

namespace Fennorix.BackEnd.Engine
{
    /// <summary>
    /// The engine service: processes the flow threads of the engine's queue as they fall due
    /// (system parameter ProcessThreadsInterval, seconds, default 5) and sends the queued
    /// notifications (NotificationDBQueueListener). It reads SystemConfiguration.config and the
    /// signed BackEnd.config from its own folder.
    /// </summary>
    public class EngineService : ServiceBase
    {
        private volatile bool processing;
        private Thread worker;

        /// <summary>
        /// The order matters: system configuration first, then BackEnd.config checked against the
        /// system public key, and only then the worker, which reads a system parameter as it
        /// starts.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            Tracer.Instance.StartHostTrace(Qframework.Common.TraceLevel.Info, true);
            string installationPath = SystemConfigurationBase.GetInstallationPath();
            ((SystemConfigurationBase)FennorixSystemConfiguration.Instance).Initialize(new Fennorix.BackEnd.BusinessActions.Configuration.SystemConfigurationAccessor(installationPath));
            // The key is needed only to check the file and is disposed once Initialize returns.
            using (RSA publicKey = SystemConfigurationBase.GetSystemPublicKey())
            {
                BackEndConfiguration.Initialize(Path.Combine(installationPath, "BackEnd.config"), publicKey);
            }
            processing = true;
            // As a background thread, it does not keep the process alive.
            worker = new Thread(ProcessThreads) { IsBackground = true, Name = "FlowThreadProcessing" };
            worker.Start();
            NotificationDBQueueListener.StartProcessNotifications();
        }

        /// <summary>
        /// Notifications stop first. The worker then ends after its current pass and sleep, and
        /// Join gives up after 30 seconds even if it hasn't.
        /// </summary>
        protected override void OnStop()
        {
            NotificationDBQueueListener.StopProcessNotifications();
            processing = false;
            worker?.Join(TimeSpan.FromSeconds(30));
        }

        private void ProcessThreads()
        {
            // The interval is read once, so a changed value takes effect only after a restart.
            TimeSpan interval = TimeSpan.FromSeconds(FennorixSystemConfiguration.Instance.GetSystemParameterInt("ProcessThreadsInterval", Guid.Empty, 5));
            while (processing)
            {
                // A failing pass is traced and the loop goes on, so one error does not stop
                // processing.
                try
                {
                    new EngineAction(Guid.NewGuid()).ProcessQueuedThreads();
                }
                catch (Exception exception)
                {
                    Tracer.Instance.Trace(exception);
                }
                Thread.Sleep(interval);
            }
        }
    }
}
