using System;
using System.Threading;
using Qframework.Common;

/// <summary>
/// Console start of the SMTP sender service: publishes its listener until Ctrl+C.
/// </summary>
internal static class Program
{
	private static void Main()
	{
		Tracer.Instance.HostTrace += (sender, e) => Console.WriteLine(e.Message);
		using (var listener = new SmtpSenderListener())
		{
			listener.Start();
			Console.WriteLine("SMTP sender service started; Ctrl+C stops it.");
			var stopped = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
			stopped.WaitOne();
			listener.Stop();
		}
	}
}
