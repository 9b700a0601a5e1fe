using System;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Fennorix.Listener.DirectorySynchronization;
using Qframework.Common;

/// <summary>
/// Runs the directory synchronization service in the console; Ctrl+C stops it.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        var service = new DirectorySynchronizationListener();
        Tracer.Instance.HostTrace += (sender, e) => Console.WriteLine(e.Message);
        // OnStart and OnStop are protected on ServiceBase. They are invoked by reflection so the
        // service can run without the service control manager.
        Run(service, "OnStart", new object[] { args });
        Console.WriteLine("Directory synchronization started; Ctrl+C stops it.");
        var stopped = new ManualResetEvent(false);
        // Cancelling the key press keeps the process alive, so OnStop still runs before Main
        // returns.
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
        stopped.WaitOne();
        Run(service, "OnStop", null);
    }

    private static void Run(ServiceBase service, string handler, object[] arguments)
    {
        typeof(DirectorySynchronizationListener).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, arguments);
    }
}
