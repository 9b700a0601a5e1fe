using System;
using System.Diagnostics;
using Xunit;

namespace Fennorix.Forms.Tests
{
    /// <summary>
    /// WinForms under Mono needs an X display: without one, the tests start their own Xvfb, one for
    /// all the tests that show forms, since the program stays connected to the first.
    /// </summary>
    [CollectionDefinition("Display")]
    public sealed class DisplayCollection : ICollectionFixture<Display>
    {
    }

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
