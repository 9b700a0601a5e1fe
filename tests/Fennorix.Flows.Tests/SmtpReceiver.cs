using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// Debian's aiosmtpd on 127.0.0.1:2525 (the SMTP server of the system configuration and of
    /// the seeded mail sender), or on the port given, printing what it receives.
    /// </summary>
    public sealed class SmtpReceiver : IDisposable
    {
        private readonly Process server;
        private readonly StringBuilder received = new StringBuilder();

        public SmtpReceiver(int port = 2525)
        {
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port + " -c aiosmtpd.handlers.Debugging")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            server.OutputDataReceived += (sender, e) => { lock (received) received.AppendLine(e.Data); };
            server.BeginOutputReadLine();
            Thread.Sleep(1500);
        }

        /// <summary>
        /// What the server has printed once it shows the text given (or after five seconds).
        /// </summary>
        public string WaitFor(string text)
        {
            for (int i = 0; i < 50; i++)
            {
                lock (received)
                {
                    if (received.ToString().Contains(text))
                        break;
                }
                Thread.Sleep(100);
            }
            lock (received)
                return received.ToString();
        }

        public void Dispose()
        {
            server.Kill();
            server.Dispose();
        }
    }
}
