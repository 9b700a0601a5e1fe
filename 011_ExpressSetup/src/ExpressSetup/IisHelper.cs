/*
 * Wraps IIS administration for the setup program through two APIs: DirectoryEntry calls against a
 * root entry path, used to find, create, configure and remove virtual directories, and
 * ServerManager from Microsoft.Web.Administration, used to choose an application pool and set
 * authentication. The DirectoryEntry lookups share one pattern: scan the root's children by
 * case-insensitive name, act on the first match, then commit on the root so the change is saved.
 * CreateSite and ConfigureVirtualDirectory end by running an executable from the .NET runtime
 * directory against the site path. Several read helpers catch exceptions and return an empty
 * string, false or a fallback value instead of throwing.
 */
using Microsoft.Web.Administration;
using Microsoft.Win32;
using Qframework.Common;
using Qframework.Common.Forms.WizardUtilities;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace ExpressSetup
{
    public sealed class IisHelper
    {
        /// <summary>
        /// Names preferred when AssignAppPool has to scan every pool; a new list is built on each
        /// call.
        /// </summary>
        private static List<string> GetReservedPoolNames()
        {
            return new List<string> { "Beldavik Server", "Beldavik MQ Server" };
        }

        public static string GetInstallDirectory()
        {
            try
            {
                var result = string.Empty;
                using (var key = Registry.LocalMachine.OpenSubKey(LocalizedStrings.b))
                {
                    // Joins two registry values around a separator; a missing value concatenates
                    // as empty text, so with both missing the result is the separator alone, which
                    // the next check turns into an empty string.
                    result = key.GetValue(LocalizedStrings.e) + LocalizedStrings.d + key.GetValue(LocalizedStrings.c);
                    if (result == LocalizedStrings.d)
                    {
                        result = string.Empty;
                    }
                }
                return result;
            }
            catch
            {
                // A missing subkey leaves key null, and the exception that follows lands here, so
                // the caller gets an empty string.
                return string.Empty;
            }
        }

        /// <summary>
        /// Matches child names case-insensitively; errors while enumerating are swallowed, so a
        /// failure reports false rather than throwing.
        /// </summary>
        public static bool SiteExists(string siteName)
        {
            var siteExists = false;

            // IIS Manager
            using (var localMachine = new DirectoryEntry(LocalizedStrings.k))
            {
                try
                {
                    foreach (DirectoryEntry webSite in localMachine.Children)
                    {
                        if (webSite.Name.Equals(siteName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            siteExists = true;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
            return siteExists;
        }

        /// <summary>
        /// Deletes the first matching child by invoking a method on the root with its schema class
        /// and name. An unknown name changes nothing, and if the invoke throws, the finally block
        /// still commits and closes the root before the exception propagates.
        /// </summary>
        public static void RemoveSite(string siteName)
        {
            DirectoryEntry foundSite = null;

            // IIS Manager
            using (var localMachine = new DirectoryEntry(LocalizedStrings.k))
            {
                foreach (DirectoryEntry site in localMachine.Children)
                {
                    if (site.Name.Equals(siteName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        foundSite = site;
                        break;
                    }
                }

                try
                {
                    if (foundSite != null)
                        localMachine.Invoke(LocalizedStrings.y, new[] { foundSite.SchemaClassName, siteName });
                }
                finally
                {
                    // IIS Metabase needs to be updated manually. So commit the changes
                    localMachine.CommitChanges();
                    localMachine.Close();
                }
            }
        }


        /// <summary>
        /// Attempts to create a new Web Application Site for the given path.  Normally 
        /// at the vroot of a Web server.
        /// </summary>
        public static string CreateSite(string path, string databasePath)
        {
            // An existing name yields a message rather than an exception; an empty return from
            // this method means success.
            if (SiteExists(path))
                return LocalizedStrings.adp;

            try
            {
                // IIS Manager
                using (var localMachine = new DirectoryEntry(LocalizedStrings.k))
                {
                    // Creates a new vroot
                    using (var website = localMachine.Children.Add(path, LocalizedStrings.l))
                    {
                        // Names, sets permissions
                        website.Invoke(LocalizedStrings.o, new object[] { 2, LocalizedStrings.p, true });

                        // Disable anonymous authentifications
                        website.Properties[LocalizedStrings.q][0] = 517;
                        website.Properties[LocalizedStrings.r][0] = path;
                        website.Properties[LocalizedStrings.s][0] = false;
                        website.Properties[LocalizedStrings.t][0] = true;
                        website.Properties[LocalizedStrings.u][0] = LocalizedStrings.w;
                        website.Properties[LocalizedStrings.v][0] = true;
                        // Stores databasePath in the same property that GetSitePath later reads
                        // back.
                        website.Properties[LocalizedStrings.aaf][0] = databasePath;

                        // The new child is committed and closed first, then the root, so both
                        // levels of the metabase are saved.
                        website.CommitChanges();
                        website.Close();

                        // IIS Metabase needs to be updated manually. So commit the changes
                        localMachine.CommitChanges();
                        localMachine.Close();
                    }
                }

                // Runs only after the metabase writes succeed; a failure here is caught below like
                // any other step.
                RegisterAspNet(Path.Combine(LocalizedStrings.x, path));
                return string.Empty;
            }
            catch (Exception ex)
            {
                // The full exception text goes to the event log, while the returned string carries
                // only a prefix and the exception message.
                Qframework.Common.EventLog.LogEvent(ex.ToString(), EventLogEntryType.Error);
                return LocalizedStrings.ek + LocalizedStrings.af + ex.Message;
            }
        }

        /// <summary>
        /// Starts a program from the directory of the running CLR, passing the site path as an
        /// argument. The window is hidden and output is redirected, and the call blocks until the
        /// process exits.
        /// </summary>
        static void RegisterAspNet(string iisSite)
        {
            var iisWebPath = RuntimeEnvironment.GetRuntimeDirectory();
            var process = new Process();
            process.StartInfo = new ProcessStartInfo
            {
                FileName = iisWebPath + LocalizedStrings.aco,
                Arguments = LocalizedStrings.ai + iisSite,

                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,

                RedirectStandardError = true
            };
            process.Start();
            process.WaitForExit();
        }

        /// <summary>
        /// Applies the same authentication properties as CreateSite to an existing entry, leaving
        /// its name and stored path alone. Registration runs only when the entry was found, after
        /// the root has been committed and closed.
        /// </summary>
        public static void ConfigureVirtualDirectory(string siteName)
        {
            DirectoryEntry foundSite = null;
            bool foundSiteFlag = false;

            // IIS Manager
            using (var localMachine = new DirectoryEntry(LocalizedStrings.k))
            {
                foreach (DirectoryEntry site in localMachine.Children)
                {
                    if (site.Name.Equals(siteName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        foundSite = site;
                        break;
                    }
                }

                foundSiteFlag = foundSite != null;

                try
                {
                    if (foundSiteFlag)
                    {
                        foundSite.Properties[LocalizedStrings.q][0] = 517;
                        foundSite.Properties[LocalizedStrings.s][0] = false;
                        foundSite.Properties[LocalizedStrings.t][0] = true;
                        foundSite.Properties[LocalizedStrings.u][0] = LocalizedStrings.w;
                        foundSite.Properties[LocalizedStrings.v][0] = true;

                        foundSite.CommitChanges();
                        foundSite.Close();
                    }
                }
                finally
                {
                    // IIS Metabase needs to be updated manually. So commit the changes
                    localMachine.CommitChanges();
                    localMachine.Close();
                }
            }

            if (foundSiteFlag)
                RegisterAspNet(Path.Combine(LocalizedStrings.x, siteName));
        }

        /// <summary>
        /// Works only on the site with Id 1 and its application at "/" plus vdirName; if either is
        /// missing, it returns without changing anything.
        /// </summary>
        public static void AssignAppPool(string vdirName)
        {
            using (var serverManager = new ServerManager())
            {
                var site = serverManager.Sites
                    .Where(s => s.Id == 1)
                    .FirstOrDefault();
                if (site == null)
                    return;

                var application = site.Applications
                    .Where(a => a.Path == "/" + vdirName)
                    .FirstOrDefault();
                if (application == null)
                    return;

                ApplicationPool applicationPool = null;
                var defaultApplication = site.Applications.FirstOrDefault(a => a.Path == "/");
                if (defaultApplication != null)
                {
                    applicationPool = GetApplicationPoolByName(serverManager, defaultApplication.ApplicationPoolName);
                }

                // A pool qualifies only if it uses the Integrated pipeline and a CLR of 4.0 or
                // later. Candidates are tried in order: the pool of the site's root application,
                // then the site's default pool, then any qualifying pool, where a reserved name
                // wins over the first pool in list order.
                if (applicationPool == null ||
                    applicationPool.ManagedPipelineMode != ManagedPipelineMode.Integrated ||
                    !IsValidDotNetRuntimeVersion(applicationPool))
                {
                    applicationPool = GetApplicationPoolByName(serverManager, site.ApplicationDefaults.ApplicationPoolName);
                    if (applicationPool == null ||
                        applicationPool.ManagedPipelineMode != ManagedPipelineMode.Integrated ||
                        !IsValidDotNetRuntimeVersion(applicationPool))
                    {
                        var applicationPools = serverManager.ApplicationPools.Where(ap => ap.ManagedPipelineMode == ManagedPipelineMode.Integrated)
                            .Where(IsValidDotNetRuntimeVersion).ToList();
                        applicationPool = applicationPools.Find(ap => GetReservedPoolNames().Contains(ap.Name)) ?? applicationPools.FirstOrDefault();
                        // With no qualifying pool, nothing is committed, including the
                        // authentication changes below.
                        if (applicationPool == null)
                            return;
                    }
                }

                application.ApplicationPoolName = applicationPool.Name;

                var config = serverManager.GetApplicationHostConfiguration();

                // Sections are addressed by the location path site name plus "/" plus vdirName;
                // for example, site "Default Web Site" and vdir "app" give "Default Web Site/app".
                var anonymousAuthenticationSection =
                    config.GetSection("system.webServer/security/authentication/anonymousAuthentication",
                    site.Name + "/" + vdirName);
                anonymousAuthenticationSection["enabled"] = false;

                var windowsAuthenticationSection = config.GetSection("system.webServer/security/authentication/windowsAuthentication", site.Name + "/" + vdirName);
                windowsAuthenticationSection["enabled"] = true;

                // One commit saves the pool assignment and both authentication flags together.
                serverManager.CommitChanges();

                return;
            }
        }

        static ApplicationPool GetApplicationPoolByName(ServerManager serverManager, string applicationPoolName)
        {
            return serverManager.ApplicationPools.Where(ap => ap.Name == applicationPoolName).FirstOrDefault();
        }

        static bool IsValidDotNetRuntimeVersion(ApplicationPool applicationPool)
        {
            if (string.IsNullOrEmpty(applicationPool.ManagedRuntimeVersion))
                return false;

            // The version is stored with a leading letter, for example "v4.0". Dropping the first
            // character gives "4.0", which is at least 4.0 and passes, while "v2.0" fails; an
            // empty value means no managed runtime and fails earlier.
            return new Version(applicationPool.ManagedRuntimeVersion.Substring(1)) >= new Version(4, 0);
        }

        /// <summary>
        /// Returns the property CreateSite fills with databasePath, taken from the first child
        /// whose name matches case-insensitively, or null when nothing matches; errors here are not
        /// caught.
        /// </summary>
        public static string GetSitePath(string vDir)
        {
            DirectoryEntry foundVDir = null;

            // IIS Manager
            using (var rootDirectory = new DirectoryEntry(LocalizedStrings.k))
            {
                foreach (DirectoryEntry site in rootDirectory.Children)
                {
                    if (site.Name.Equals(vDir, StringComparison.InvariantCultureIgnoreCase))
                    {
                        foundVDir = site;
                        break;
                    }
                }

                if (foundVDir != null)
                    return Convert.ToString(foundVDir.Properties[LocalizedStrings.aaf][0]);
            }

            return null;
        }

        /// <summary>
        /// Takes the first child of the given entry whose schema class matches, treats its name as
        /// a numeric id, and reads the path property from an entry built from that id. A
        /// non-numeric name, a missing property or an unreachable entry throws and falls through to
        /// the fallback.
        /// </summary>
        public static string FindWebRootPath()
        {
            try
            {
                var defaultWebSite = new DirectoryEntry(LocalizedStrings.al);
                foreach (DirectoryEntry child in defaultWebSite.Children)
                {
                    if (child.SchemaClassName == LocalizedStrings.aae)
                    {
                        var vdirId = Convert.ToInt32(child.Name);
                        var vDir = new DirectoryEntry(LocalizedStrings.ana + vdirId);
                        vDir.Properties[LocalizedStrings.ai].Value.ToString();
                        var rootDirectory = new DirectoryEntry(LocalizedStrings.ana + vdirId + LocalizedStrings.act);
                        return rootDirectory.Properties[LocalizedStrings.aaf].Value.ToString();
                    }
                }
            }
            catch
            {
            }

            // Fallback used when no child matches or any step above throws.
            return LocalizedStrings.aav;
        }
    }
}
