using System;
using System.Diagnostics;

namespace Fennorix.Forms.Tests
{
    /// <summary>
    /// WinForms under Mono needs an X display: without one, the tests start their own Xvfb.
    /// </summary>
    public sealed class Display : IDisposable
    {
        private readonly Process xvfb;

        public Display()
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")))
                return;
            xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true });
            Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            xvfb?.Kill();
        }
    }
}
