using System;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Qframework.Common;

/// <summary>
/// Runs the back-end host service in the console until Ctrl+C, tracing to the console.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        var service = new HostService();
        Tracer.Instance.HostTrace += (sender, e) => Console.WriteLine(e.Message);
        Run(service, "OnStart", new object[] { args });
        Console.WriteLine("Back-end host started; Ctrl+C stops it.");
        var stopped = new ManualResetEvent(false);
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
        stopped.WaitOne();
        Run(service, "OnStop", null);
    }

    /// <summary>
    /// Calls the service's start or stop handler, as the service control manager does.
    /// </summary>
    private static void Run(ServiceBase service, string handler, object[] arguments)
    {
        typeof(HostService).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, arguments);
    }
}
