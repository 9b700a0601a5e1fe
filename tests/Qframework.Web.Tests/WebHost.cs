using System;
using System.IO;
using System.Reflection;
using System.Web.Hosting;
using Xunit;

namespace Qframework.Web.Tests
{
    /// <summary>
    /// Runs test bodies inside an ASP.NET application (this folder's Web.config, these assemblies in
    /// its bin), where the web configuration the code reads is there as on a site.
    /// </summary>
    public static class WebHost
    {
        private static readonly Lazy<Runner> Host = new Lazy<Runner>(Create);

        /// <summary>
        /// Runs the public static method of the type in the application; a failure there fails the
        /// calling test with its text.
        /// </summary>
        public static void Run(Type type, string method, params object[] args)
        {
            var failure = Host.Value.Run(type.FullName, method, args);
            Assert.True(failure == null, failure);
        }

        private static Runner Create()
        {
            var source = AppDomain.CurrentDomain.BaseDirectory;
            var root = Path.Combine(Path.GetTempPath(), "qframework-web-tests-" + Guid.NewGuid().ToString("N"));
            var bin = Path.Combine(root, "bin");
            Directory.CreateDirectory(bin);
            foreach (var file in Directory.GetFiles(source, "*.dll"))
            {
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            }

            File.Copy(Path.Combine(source, "Web.config"), Path.Combine(root, "Web.config"));
            return (Runner)ApplicationHost.CreateApplicationHost(typeof(Runner), "/", root);
        }

        public sealed class Runner : MarshalByRefObject
        {
            public string Run(string typeName, string method, object[] args)
            {
                try
                {
                    typeof(Runner).Assembly.GetType(typeName).GetMethod(method).Invoke(null, args);
                    return null;
                }
                catch (TargetInvocationException ex)
                {
                    return ex.InnerException.ToString();
                }
            }

            public override object InitializeLifetimeService()
            {
                return null;
            }
        }
    }
}
