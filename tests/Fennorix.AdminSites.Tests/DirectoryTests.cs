using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The organization admin site explores a security provider's directory through the Backend
    /// API: tools/ldap/slapd.sh serves its small directory and registers it as the default tenant's
    /// provider.
    /// </summary>
    public class DirectoryTests
    {
        /// <summary>
        /// A JSON member naming the provider. Each request below wraps it in braces and adds the
        /// directory node to read.
        /// </summary>
        private const string Provider = "\"SecurityProviderId\":\"8f1c2d3e-0000-4000-8000-000000000006\"";

        [Fact]
        public void TheDirectorysRootUnitsAndUsersAreRead()
        {
            var url = Sites.OrganizationUrl;
            // The script path is quoted for bash so that a space in the build folder cannot split
            // it. It climbs four levels from the test output folder, as Sites.Folder does.
            using (Process slapd = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../tools/ldap/slapd.sh") + "\"") { UseShellExecute = false }))
            {
                slapd.WaitForExit();
                Assert.Equal(0, slapd.ExitCode);
            }

            try
            {
                using (var browser = Sites.Browser())
                {
                    Post(browser, url + "Home/Login", "UserName", "administrator", "Password", "Fennorix.2026");

                    var root = Post(browser, url + "SecurityProvider/GetLdapRootNode", "securityProvider", "{" + Provider + "}");
                    Assert.Contains("\"Text\":\"dc=fennorix,dc=local\"", root);

                    var children = Post(browser, url + "SecurityProvider/GetLdapNodeChildren", "securityProvider", "{" + Provider + ",\"OuPath\":\"LDAP://127.0.0.1:3890/dc=fennorix,dc=local\",\"ParentId\":\"root\"}");
                    Assert.Contains("\"Text\":\"Finance\",\"Type\":\"organizationUnit\"", children);

                    // A unit's users include its own user but not a member of the group below it.
                    var users = Post(browser, url + "SecurityProvider/GetLdapNodeUsers", "securityProvider", "{" + Provider + ",\"Path\":\"LDAP://127.0.0.1:3890/ou=Finance,dc=fennorix,dc=local\"}");
                    Assert.Contains("fin.bruno", users);
                    Assert.DoesNotContain("sup.carla", users);

                    // With IsGroup true the path is read as a group, so only its members come
                    // back.
                    var members = Post(browser, url + "SecurityProvider/GetLdapNodeUsers", "securityProvider", "{" + Provider + ",\"Path\":\"LDAP://127.0.0.1:3890/cn=Approvers,ou=Finance,dc=fennorix,dc=local\",\"IsGroup\":true}");
                    Assert.Contains("sup.carla", members);
                    Assert.DoesNotContain("fin.bruno", members);
                }
            }
            finally
            {
                // The server is stopped by its pid file in the finally, so a failed assertion
                // leaves no server running.
                Process.Start("bash", "-c \"kill $(cat /tmp/fennorix-ldap/slapd.pid)\"").WaitForExit();
            }
        }

        /// <summary>
        /// form holds name, value pairs. An odd count throws on the last name, and a repeated name
        /// throws in Dictionary.Add.
        /// </summary>
        private static string Post(HttpClient browser, string url, params string[] form)
        {
            var fields = new Dictionary<string, string>();
            for (int i = 0; i < form.Length; i += 2)
            {
                fields.Add(form[i], form[i + 1]);
            }

            return browser.PostAsync(url, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
        }
    }
}
