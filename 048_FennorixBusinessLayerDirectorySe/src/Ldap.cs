using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Fennorix.Export.Messages.Organization;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Common.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Reflection;
using System.Text;

namespace Fennorix.BusinessLayer.DirectoryServices
{
    /// <summary>
    /// Directory access for a standard LDAP server (not Active Directory) reached by its FQDN. Users
    /// are person entries found by their uid; a user signs in with a simple bind of the entry's
    /// distinguished name and password. Searches bind with the configured service account, or
    /// anonymously when first bind is chosen or no configuration is given.
    /// </summary>
    public class Ldap : IDirectoryService, IDirectoryTreeBrowser
    {
        private const string LoginNameAttribute = "uid";
        private const string UserFilter = "(objectClass=person)";
        private const string GroupFilter = "(|(objectClass=groupOfNames)(objectClass=groupOfUniqueNames))";
        private const AuthenticationTypes BindType = AuthenticationTypes.None;

        private readonly string _fqdn;
        private readonly string _netBiosName;
        private readonly string username;
        private readonly string password;

        public Ldap(string fqdn, string netBiosName, System.Xml.XmlNode dirConfigInfo)
        {
            _fqdn = fqdn;
            _netBiosName = netBiosName;

            // The same settings as ActiveDirectory: first bind means no stored account.
            if (dirConfigInfo != null && !GlobalizationHelper.ParseBoolean(XmlHelper.GetValue(dirConfigInfo, "uScpFirstBind", bool.TrueString)))
            {
                username = XmlHelper.GetValue(dirConfigInfo, "uAccount");
                string encryptedPassword = XmlHelper.GetValue(dirConfigInfo, "uPassword");
                if (!string.IsNullOrEmpty(encryptedPassword))
                {
                    password = EncryptionHelper.DecryptToString(encryptedPassword);
                }
            }
        }

        #region IDirectoryService
        /// <summary>
        /// Finds the user's entry by login name (a "NETBIOS\" prefix of this directory is dropped)
        /// and binds as that entry with the given password. Any failure is a failed sign-in.
        /// </summary>
        public bool LogOnUser(string userName, string password, out string localLogon)
        {
            localLogon = userName;
            try
            {
                // An empty password would be an anonymous bind, which most servers accept.
                if (string.IsNullOrEmpty(password))
                {
                    return false;
                }

                SearchResult user = FindUser(userName);
                if (user == null)
                {
                    return false;
                }

                using (var entry = new DirectoryEntry(GetBasePath(), GetDistinguishedName(user.Path), password, BindType))
                using (var searcher = new DirectorySearcher(entry))
                {
                    searcher.SearchScope = SearchScope.Base;
                    searcher.FindOne();
                    EndUserBind(searcher);
                }

                localLogon = Convert.ToString(user.Properties[LoginNameAttribute][0]);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool ExistsUser(string userName)
        {
            try
            {
                return FindUser(userName) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region IDirectoryTreeBrowser
        public string GetBasePath()
        {
            return "LDAP://" + _fqdn;
        }

        public List<ILdapItem> GetOUChildren(string ouPath, bool includeGroups)
        {
            var children = new List<ILdapItem>();
            using (var entry = new DirectoryEntry(ouPath, username, password, BindType))
            using (var searcher = new DirectorySearcher(entry))
            {
                searcher.SearchScope = SearchScope.OneLevel;
                searcher.Filter = includeGroups ? "(|(objectClass=organizationalUnit)" + GroupFilter + ")" : "(objectClass=organizationalUnit)";
                searcher.PropertiesToLoad.Add("ou");
                searcher.PropertiesToLoad.Add("cn");
                searcher.PropertiesToLoad.Add("objectClass");

                using (SearchResultCollection results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        bool isGroup = !result.Properties["objectClass"].Contains("organizationalUnit");
                        ResultPropertyValueCollection name = result.Properties[isGroup ? "cn" : "ou"];
                        if (name.Count == 0)
                        {
                            continue;
                        }

                        ILdapItem item = isGroup ? (ILdapItem)new GroupMessage() : new OrganizationNodeMessage();
                        item.Name = Convert.ToString(name[0]);
                        item.LdapPath = result.Path;
                        children.Add(item);
                    }
                }
            }

            children.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.CurrentCultureIgnoreCase));
            return children;
        }

        public List<UserMessage> GetOUUsers(string ouPath, bool searchRecursive, bool retrieveOnlyMailUsers)
        {
            var users = new List<UserMessage>();
            using (var entry = new DirectoryEntry(ouPath, username, password, BindType))
            using (var searcher = new DirectorySearcher(entry))
            {
                searcher.SearchScope = searchRecursive ? SearchScope.Subtree : SearchScope.OneLevel;
                searcher.Filter = retrieveOnlyMailUsers ? "(&" + UserFilter + "(mail=*))" : UserFilter;
                using (SearchResultCollection results = searcher.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        if (result.Properties[LoginNameAttribute].Count > 0)
                        {
                            users.Add(GetUser(result.Path));
                        }
                    }
                }
            }

            return users;
        }

        /// <summary>
        /// The direct members of a group that are users; nested groups are not expanded.
        /// </summary>
        public List<UserMessage> GetGroupUsers(string path, bool retrieveOnlyMailUsers)
        {
            var users = new List<UserMessage>();
            using (var entry = new DirectoryEntry(path, username, password, BindType))
            {
                var members = new List<object>();
                foreach (object member in entry.Properties["member"]) members.Add(member);
                foreach (object member in entry.Properties["uniqueMember"]) members.Add(member);

                foreach (object member in members)
                {
                    string memberPath = GetBasePathRoot() + Convert.ToString(member);
                    using (var memberEntry = new DirectoryEntry(memberPath, username, password, BindType))
                    {
                        if (!Exists(memberEntry) || !IsUserEntry(memberEntry) || memberEntry.Properties[LoginNameAttribute].Count == 0)
                        {
                            continue;
                        }

                        if (!retrieveOnlyMailUsers || memberEntry.Properties["mail"].Count > 0)
                        {
                            users.Add(GetUserFromEntry(memberEntry));
                        }
                    }
                }
            }

            return users;
        }

        public List<UserMessage> GetUsers(string path, bool retrieveOnlyMailUsers)
        {
            return IsGroup(path) ? GetGroupUsers(path, retrieveOnlyMailUsers) : GetOUUsers(path, false, retrieveOnlyMailUsers);
        }

        public UserMessage GetUser(string path)
        {
            using (var entry = new DirectoryEntry(path, username, password, BindType))
            {
                if (!Exists(entry))
                {
                    throw new ObjectNotFoundException(string.Format(Properties.Resources.DirectoryObjectNotFound, path));
                }

                if (!IsUserEntry(entry))
                {
                    throw new FunctionalException(string.Format(Properties.Resources.InvalidDirectoryObject, path));
                }

                if (entry.Properties[LoginNameAttribute].Count == 0)
                {
                    throw new FunctionalException(string.Format(Properties.Resources.LoginNameNotFoundInLdap, path));
                }

                return GetUserFromEntry(entry);
            }
        }

        public bool IsGroup(string path)
        {
            using (var entry = new DirectoryEntry(path, username, password, BindType))
            {
                PropertyValueCollection classes = entry.Properties["objectClass"];
                return classes.Contains("groupOfNames") || classes.Contains("groupOfUniqueNames");
            }
        }
        #endregion

        /// <summary>
        /// The person entry whose login name is the user name, or null.
        /// </summary>
        private SearchResult FindUser(string userName)
        {
            string loginName = userName;
            // "NETBIOS\user" names this directory's user.
            if (!string.IsNullOrEmpty(_netBiosName) && loginName != null
                && loginName.StartsWith(_netBiosName + "\\", StringComparison.OrdinalIgnoreCase))
            {
                loginName = loginName.Substring(_netBiosName.Length + 1);
            }

            if (string.IsNullOrEmpty(loginName))
            {
                return null;
            }

            using (var entry = new DirectoryEntry(GetBasePath(), username, password, BindType))
            using (var searcher = new DirectorySearcher(entry))
            {
                searcher.SearchScope = SearchScope.Subtree;
                searcher.Filter = "(&" + UserFilter + "(" + LoginNameAttribute + "=" + EscapeLdapFilterValue(loginName) + "))";
                searcher.PropertiesToLoad.Add(LoginNameAttribute);
                return searcher.FindOne();
            }
        }

        /// <summary>
        /// Under Mono, System.DirectoryServices runs over Novell's LDAP client: disposing a connection that
        /// is bound as a user sends an unbind and closes the stream under the connection's reader thread,
        /// whose unhandled exception (ObjectDisposedException) ends the process. Bound anonymously again, the
        /// connection's disposal only stops its reader. The bind returns as soon as its answer is queued, and
        /// the reader then records it on the connection; a disposal in between takes the connection from under
        /// the reader (a NullReferenceException that ends the process too). A read of the root entry waits
        /// until the reader is done with the bind. .NET's own client has no such connection.
        /// </summary>
        private static void EndUserBind(Component component)
        {
            object connection = component.GetType().GetField("_conn", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(component);
            PropertyInfo bound = connection?.GetType().GetProperty("Bound");
            if (bound != null && (bool)bound.GetValue(connection))
            {
                connection.GetType().GetMethod("Bind", new[] { typeof(string), typeof(string) }).Invoke(connection, new object[] { null, null });
                connection.GetType().GetMethod("Read", new[] { typeof(string) }).Invoke(connection, new object[] { string.Empty });
            }
        }

        private static UserMessage GetUserFromEntry(DirectoryEntry entry)
        {
            var user = new UserMessage();
            user.LoginName = Convert.ToString(entry.Properties[LoginNameAttribute][0]);
            user.Name = entry.Properties["cn"].Count > 0 ? Convert.ToString(entry.Properties["cn"][0]) : user.LoginName;
            if (entry.Properties["mail"].Count > 0)
            {
                user.Email = Convert.ToString(entry.Properties["mail"][0]);
            }
            if (entry.Properties["description"].Count > 0)
            {
                user.Description = Convert.ToString(entry.Properties["description"][0]);
            }

            // A standard LDAP entry has no disabled flag.
            user.Enabled = true;
            user.LdapPath = entry.Path;
            return user;
        }

        private static bool IsUserEntry(DirectoryEntry entry)
        {
            PropertyValueCollection classes = entry.Properties["objectClass"];
            return classes.Contains("person") || classes.Contains("inetOrgPerson") || classes.Contains("organizationalPerson");
        }

        /// <summary>
        /// Reading the entry's object classes binds to it; a missing entry (or an unreachable
        /// server) fails the read.
        /// </summary>
        private static bool Exists(DirectoryEntry entry)
        {
            try
            {
                return entry.Properties["objectClass"].Count > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// "LDAP://host[:port]/" of this directory, to which a distinguished name is appended.
        /// </summary>
        private string GetBasePathRoot()
        {
            string server = _fqdn ?? string.Empty;
            int slash = server.IndexOf('/');
            return "LDAP://" + (slash >= 0 ? server.Substring(0, slash) : server) + "/";
        }

        /// <summary>
        /// The distinguished name in an "LDAP://host/dn" path.
        /// </summary>
        private static string GetDistinguishedName(string path)
        {
            string rest = path.Substring(path.IndexOf("//", StringComparison.Ordinal) + 2);
            int slash = rest.IndexOf('/');
            return slash >= 0 ? rest.Substring(slash + 1) : rest;
        }

        private static string EscapeLdapFilterValue(string value)
        {
            var escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append(@"\5c"); break;
                    case '*': escaped.Append(@"\2a"); break;
                    case '(': escaped.Append(@"\28"); break;
                    case ')': escaped.Append(@"\29"); break;
                    case '\0': escaped.Append(@"\00"); break;
                    default: escaped.Append(c); break;
                }
            }

            return escaped.ToString();
        }
    }
}
