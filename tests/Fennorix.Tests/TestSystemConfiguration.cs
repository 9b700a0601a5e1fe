using System;
using System.IO;
using Qframework.Common.Configuration;

namespace Fennorix.Tests
{
    /// <summary>
    /// Writes a system configuration file for one test run and initializes the process-wide
    /// system configuration from it, as a host does at start.
    /// </summary>
    public static class TestSystemConfiguration
    {
        /// <summary>
        /// The tests read back these values: the interval of 30 over any default, and
        /// LinkShortenerEnabled, whose raw "x" gives way to its default.
        /// </summary>
        public const string Xml =
            "<SystemConfiguration>" +
            "<SystemParameters><Parameter name=\"ProcessNotificationsAcceleratorInterval\" value=\"30\" />" +
            "<Parameter name=\"LinkShortenerEnabled\" value=\"x\" defaultValue=\"True\" useDefaultValue=\"true\" /></SystemParameters>" +
            "<SecurityKeys><Key name=\"qframe\">dGVzdC1zaWduaW5nLWtleS1vZi1hdC1sZWFzdC0zMi1ieXRlcw==</Key></SecurityKeys>" +
            "<UserProperties><Property type=\"Bool\" key=\"IsExternal\" text=\"External\" /></UserProperties>" +
            "</SystemConfiguration>";

        /// <summary>
        /// Lazy writes the file and initializes the configuration once per process, even when
        /// several test classes call EnsureInitialized at once. The GUID in the name keeps
        /// concurrent runs from sharing a file.
        /// </summary>
        private static readonly Lazy<string> file = new Lazy<string>(() =>
        {
            string path = Path.Combine(Path.GetTempPath(), "fennorix-tests-" + Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(path, Xml);
            // Runs after the write, so the accessor reads a complete file.
            SystemConfiguration.Instance.Initialize(new SystemConfigurationFileAccessor(path));
            return path;
        });

        public static string EnsureInitialized()
        {
            return file.Value;
        }
    }
}
