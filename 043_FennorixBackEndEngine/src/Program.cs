using System;
using System.Reflection;
using System.Threading;
using Qframework.Common;

namespace Fennorix.BackEnd.Engine
{
    /// <summary>
    /// Console start of the engine service, as the service control manager would start it.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var service = new EngineService();
            // Host trace messages are echoed to the console.
            Tracer.Instance.HostTrace += (sender, e) => Console.WriteLine(e.Message);
            Run(service, "OnStart", new object[] { args });
            Console.WriteLine("Engine started; Ctrl+C stops it.");
            var stopped = new ManualResetEvent(false);
            // Cancelling the key press keeps the process alive, so OnStop still runs before exit.
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            Run(service, "OnStop", null);
        }

        /// <summary>
        /// OnStart and OnStop are protected, so they are reached by reflection as non-public
        /// instance methods.
        /// </summary>
        private static void Run(EngineService service, string handler, object[] arguments)
        {
            typeof(EngineService).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, arguments);
        }
    }
}
