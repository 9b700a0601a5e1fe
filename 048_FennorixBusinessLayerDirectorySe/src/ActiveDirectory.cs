using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using Fennorix.Export.Messages.Organization;
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Text;
using System.Xml;
using Qframework.Common.Security.Cryptography;
using Qframework.Common.Exceptions;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.DirectoryServices
{
    /// <summary>
    /// Directory access for an on-premises domain reached over LDAP by its FQDN. It serves both
    /// sign-in checks and tree browsing, so it must keep the bind credentials used by every search.
    /// </summary>
    public class ActiveDirectory : IDirectoryService, IDirectoryTreeBrowser
    {
        private string _fqdn;
        /// <summary>
        /// When this and the password are null, each DirectoryEntry binds with the credentials of
        /// the running process instead of a stored service account.
        /// </summary>
        private string username;
        private string password;

        /// <summary>
        /// Constructor de la clase ActiveDirectory
        /// </summary>
        /// <param name="fqdn">Nombre en dominio de Internet (FQDN) del directorio de usuarios</param>
        /// <param name="dirConfigInfo">Configuración adicional del directorio de usuarios (credenciales del administrador de usuarios)</param>
        public ActiveDirectory(string fqdn, System.Xml.XmlNode dirConfigInfo)
        {
            _fqdn = fqdn;

            if (dirConfigInfo != null)
            {
                // A missing uScpFirstBind element defaults to true. With no configuration at all
                // the fields stay null as well, so both cases bind as the process identity.
                if (GlobalizationHelper.ParseBoolean(XmlHelper.GetValue(dirConfigInfo, "uScpFirstBind", bool.TrueString)))
                {
                    username = null;
                    password = null;
                }
                else
                {
                    username = XmlHelper.GetValue(dirConfigInfo, "uAccount");
                    string encryptedPassword = XmlHelper.GetValue(dirConfigInfo, "uPassword");
                    if (!string.IsNullOrEmpty(encryptedPassword))
                    {
                        // The stored password is decrypted only when present. An account with an
                        // empty uPassword keeps a null password.
                        password = EncryptionHelper.DecryptToString(encryptedPassword);
                    }
                }

            }
        }

        #region Interfaz IDirectoryService
        /// <summary>
        /// Valida un usuario del modelo de seguridad nativo.
        /// </summary>
        ///  <param name="userName">Nombre de usuario, en la forma dominio\usuario, o directamente en la forma usuario, si el dominio es el local</param>
        /// <param name="password">Password del usuario</param>
        /// <returns>True si el usuario existe, false en caso contrario</returns>
        public bool LogOnUser(string userName, string password, out string localLogon)
        {
            bool result;
            try
            {
                // The caller's own credentials are used here, not the stored service account. The
                // bind itself is what tests the password.
                using (var entry = new DirectoryEntry(GetBasePath(), userName, password, System.DirectoryServices.AuthenticationTypes.Secure))
                {
                    // Bind to the native AdsObject to force authentication.
                    using (DirectorySearcher deSearch = new DirectorySearcher(entry))
                    {
                        deSearch.SearchScope = SearchScope.Base;
                        // Only the success or failure of the base search matters; the result is
                        // discarded. A bad credential throws here and lands in the catch.
                        deSearch.FindOne();
                        localLogon = userName;
                        result = true;
                    }
                }
            }
            catch
            {
                // Any failure, including an unreachable server, is reported as a failed sign-in,
                // not as an error. localLogon must still be assigned because it is an out
                // parameter.
                localLogon = userName;
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Comprueba la existencia de un nombre de usuario en el directorio activo.
        /// </summary>
        /// <param name="userName">Nombre de usuario (login name)</param>
        /// <returns>True si el usuario existe, false en caso contrario</returns>
        public bool ExistsUser(string userName)
        {
            try
            {
                // Uses the stored service account, or the process identity, because the caller
                // supplies no password.
                using (var entry = new DirectoryEntry(GetBasePath(), username, password, System.DirectoryServices.AuthenticationTypes.Secure))
                using (DirectorySearcher deSearch = new DirectorySearcher(entry))
                {
                    deSearch.SearchScope = SearchScope.Subtree;
                    // The match is on userPrincipalName, not sAMAccountName, so a bare "jsmith"
                    // only matches if some account's UPN is exactly that. The value is escaped so
                    // characters such as '*' cannot widen the filter.
                    deSearch.Filter = "(&(objectClass=user)(userPrincipalName=" + EscapeLdapFilterValue(userName) + "))";
                    using (SearchResultCollection results = deSearch.FindAll())
                    {
                        return (results != null && results.Count > 0);
                    }
                }
            }
            catch (System.Exception)
            {
                // Search or bind errors are reported as "user not found".
                return false;
            }
        }

        /// <summary>
        /// Escapa los caracteres especiales de un valor para usarlo dentro de un filtro LDAP.
        /// </summary>
        /// <param name="value">Valor a escapar</param>
        /// <returns>Valor escapado</returns>
        private static string EscapeLdapFilterValue(string value)
        {
            // Null or empty input is returned unchanged. An empty value yields
            // "(userPrincipalName=)" in the filter.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // The backslash must be escaped so a user value cannot introduce its own
                    // escape sequences. Each case writes the character's hex code, for example
                    // "a*b" becomes "a\2ab".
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

        /// <summary>
        /// Obtiene la ruta de la raíz del árbol de directorio activo
        /// </summary>
        /// <returns>Ruta de la raíz del árbol de directorio activo</returns>
        public string GetBasePath()
        {
            return "LDAP://" + _fqdn;
        }
        #endregion

        #region Interfaz IDirectoryTreeBrowser
        /// <summary>
        /// Obtiene los objetos que cuelgan de la raíz del árbol de este directorio
        /// </summary>
        /// <param name="includeGroups">Si se han de incluir los grupos (y otros objetos no OU) entre los resultados</param>
        /// <returns>Lista de objetos que cuelgan de la raíz del dominio</returns>
        public List<ILdapItem> GetBaseChildren(bool includeGroups)
        {
            return GetOUChildren(GetBasePath(), includeGroups);
        }

        /// <summary>
        /// Obtiene los objetos que cuelgan de una UO determinado en este directorio
        /// </summary>
        /// <param name="ouPath">Ruta LDAP de la UO</param>
        /// <param name="includeGroups">Si se han de incluir los grupos (y otros objetos no OU) entre los resultados</param>
        /// <returns>Lista de objetos que cuelgan de la UO indicado</returns>
        public List<ILdapItem> GetOUChildren(string ouPath, bool includeGroups)
        {
            List<ILdapItem> ouChildren = new List<ILdapItem>();

            using (DirectoryEntry entry = new DirectoryEntry(ouPath, username, password, System.DirectoryServices.AuthenticationTypes.Secure))
            using (DirectorySearcher deSearch = new DirectorySearcher(entry))
            {
                // Any nonzero PageSize turns on paged results, so large containers are not cut at
                // the server's size limit.
                deSearch.PageSize = Int32.MaxValue;
                deSearch.SearchScope = SearchScope.OneLevel;
                // Sólo ous
                deSearch.Filter = "(objectClass=organizationalUnit)";
                if (includeGroups)
                {
                    // Builds "(|(objectClass=organizationalUnit)(objectClass=group))" only when
                    // groups are requested. Without it, only OUs are returned.
                    deSearch.Filter = "(|" + deSearch.Filter + "(objectClass=group))";
                }
                // The client timeout is set longer than the server limit, so the server normally
                // ends the search first.
                deSearch.ServerTimeLimit = System.TimeSpan.FromSeconds(60);
                deSearch.ClientTimeout = System.TimeSpan.FromSeconds(70);

                // Ordenar por nombre de UO
                deSearch.Sort = new SortOption("name", System.DirectoryServices.SortDirection.Ascending);

                deSearch.PropertiesToLoad.Add("name");
                deSearch.PropertiesToLoad.Add("objectclass");

                using (SearchResultCollection results = deSearch.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        // Entries with no name are skipped, so the result may hold fewer items
                        // than the search found.
                        if (result.Properties["name"].Count > 0)
                        {
                            string name = Convert.ToString(result.Properties["name"][0]);
                            string ldapPath = result.Path;
                            ILdapItem ldapItem;
                            // An object with the group class becomes a group item. Anything else
                            // the filter let through is treated as an organisational node.
                            if (result.Properties["objectclass"].Contains("group"))
                            {
                                ldapItem = new GroupMessage();
                            }
                            else
                            {
                                ldapItem = new OrganizationNodeMessage();
                            }

                            ldapItem.Name = name;
                            ldapItem.LdapPath = ldapPath;
                            ouChildren.Add(ldapItem);

                        }
                    }
                }
            }

            return ouChildren;
        }
        #endregion

        /// <summary>
        /// Obtiene los usuarios (incluso en subunidades) que pertenezcan a una unidad organizativa.
        /// </summary>
        /// <param name="ouPath">Ruta LDAP de la unidad organizativa</param>
        /// <param name="searchRecursive">Indica si se incluirán los usuarios que pertenezcan a unidades organizativas que cuelgan de esta</param>
        /// <param name="retrieveOnlyMailUsers">Indica si estarán incluidos sólo usuarios con dirección de correo electrónico</param>
        /// <returns>Lista de objetos UserMessage con la información de los usuarios que se incluirán en la búsqueda</returns>
        public List<UserMessage> GetOUUsers(string ouPath, bool searchRecursive, bool retrieveOnlyMailUsers)
        {
            var users = new List<UserMessage>();
            using (var entry = new DirectoryEntry(ouPath, username, password, System.DirectoryServices.AuthenticationTypes.Secure))
            using (DirectorySearcher deSearch = new DirectorySearcher(entry))
            {
                deSearch.PageSize = Int32.MaxValue;
                if (searchRecursive)
                {
                    deSearch.SearchScope = SearchScope.Subtree;
                }
                else
                {
                    deSearch.SearchScope = SearchScope.OneLevel;
                }

                // objectCategory=person is added because computer objects also carry the user
                // class.
                deSearch.Filter = "(&(objectClass=user)(objectCategory=person))";
                deSearch.ServerTimeLimit = System.TimeSpan.FromSeconds(60);
                deSearch.ClientTimeout = System.TimeSpan.FromSeconds(70);

                deSearch.PropertiesToLoad.Add("mail");
                deSearch.PropertiesToLoad.Add("name");
                deSearch.PropertiesToLoad.Add("samaccountname");
                deSearch.PropertiesToLoad.Add("description");
                deSearch.PropertiesToLoad.Add("useraccountcontrol");

                using (SearchResultCollection results = deSearch.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        // Entries with no name are skipped. GetUserFromDirectorySearchResult reads
                        // name[0] and would fail on them.
                        if (result.Properties["name"].Count > 0)
                        {
                            // Si sólo debemos devolver receptores con dirección de correo electrónico y el
                            // receptor no está definido como tal, no lo incluimos en la búsqueda.
                            if (!retrieveOnlyMailUsers || result.Properties["mail"].Count > 0)
                            {
                                UserMessage user = GetUserFromDirectorySearchResult(result);
                                users.Add(user);
                            }
                        }
                    }
                }
            }

            return users;
        }

        /// <summary>
        /// Requires name, samaccountname and useraccountcontrol to be loaded and present. Indexing
        /// [0] on a missing attribute throws, and the cast requires useraccountcontrol to be an
        /// integer.
        /// </summary>
        private static UserMessage GetUserFromDirectorySearchResult(SearchResult result)
        {
            var user = new UserMessage();
            user.Name = Convert.ToString(result.Properties["name"][0]);
            user.LoginName = Convert.ToString(result.Properties["samaccountname"][0]);
            if (result.Properties["mail"].Count > 0)
            {
                user.Email = Convert.ToString(result.Properties["mail"][0]);
            }
            if (result.Properties["description"].Count > 0)
            {
                user.Description = Convert.ToString(result.Properties["description"][0]);
            }

            user.Enabled = IsEnabledDirectoryEntry((int)result.Properties["useraccountcontrol"][0]);
            user.LdapPath = result.Path;
            return user;
        }


        /// <summary>
        /// Obtiene los objetos (usuarios, etc.) que pertenezcan directamente a un grupo determinado del directorio.
        /// </summary>
        /// <param name="path">Ruta LDAP del grupo</param>
        /// <param name="retrieveOnlyMailUsers">Indica si estarán incluidos sólo usuarios con dirección de correo electrónico</param>
        /// <returns>Lista de instancias de directorio que pertenecen al grupo especificado</returns>
        public List<UserMessage> GetGroupUsers(string path, bool retrieveOnlyMailUsers)
        {
            var users = new List<UserMessage>();
            using (DirectoryEntry entry = new DirectoryEntry(path, username, password, System.DirectoryServices.AuthenticationTypes.Secure))
            using (DirectorySearcher deSearch = new DirectorySearcher(entry))
            {
                deSearch.PageSize = Int32.MaxValue;
                // A base search on the group itself returns one result, whose member attribute
                // lists the direct members' distinguished names. Nested group members are not
                // expanded.
                deSearch.SearchScope = SearchScope.Base;
                deSearch.ServerTimeLimit = System.TimeSpan.FromSeconds(60);
                deSearch.ClientTimeout = System.TimeSpan.FromSeconds(70);

                deSearch.PropertiesToLoad.Add("member");

                using (SearchResultCollection results = deSearch.FindAll())
                {
                    foreach (SearchResult result in results)
                    {
                        foreach (string member in result.Properties["member"])
                        {
                            // Each member is bound separately, one directory round trip per
                            // member. The DN is appended to the domain's LDAP root to form a full
                            // path.
                            using (DirectoryEntry memberEntry = new DirectoryEntry(@"LDAP://" + _fqdn + "/" + member, username, password, System.DirectoryServices.AuthenticationTypes.Secure))
                            {
                                // Only user-class members are kept. Nested groups and contacts are
                                // dropped.
                                if (memberEntry.SchemaClassName.Equals("user", System.StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // Si sólo debemos devolver receptores con dirección de correo electrónico y el
                                    // receptor no está definido como tal, no lo incluimos en la búsqueda.
                                    if (!retrieveOnlyMailUsers || memberEntry.Properties["mail"].Count > 0)
                                    {
                                        UserMessage user = GetUserFromDirectoryEntry(memberEntry);
                                        users.Add(user);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return users;
        }

        /// <summary>
        /// The same field rules as the search-result version apply. A missing name, samaccountname
        /// or useraccountcontrol on the entry throws.
        /// </summary>
        private static UserMessage GetUserFromDirectoryEntry(DirectoryEntry entry)
        {
            var user = new UserMessage();
            user.Name = Convert.ToString(entry.Properties["name"][0]);
            user.LoginName = Convert.ToString(entry.Properties["samaccountname"][0]);
            if (entry.Properties["mail"].Count > 0)
            {
                user.Email = Convert.ToString(entry.Properties["mail"][0]);
            }
            if (entry.Properties["description"].Count > 0)
            {
                user.Description = Convert.ToString(entry.Properties["description"][0]);
            }

            user.Enabled = IsEnabledDirectoryEntry((int)entry.Properties["useraccountcontrol"][0]);
            user.LdapPath = entry.Path;
            return user;
        }

        /// <summary>
        /// Comprueba si un objeto del active directory (user) está habilitado.
        /// </summary>
        /// <param name="userAccountControl">Atributo useraccountcontrol del objeto a comprobar</param>
        /// <returns>Un valor indicando si la cuenta del objeto está habilitada</returns>
        private static bool IsEnabledDirectoryEntry(int userAccountControl)
        {
            // Bit 0x0002 of userAccountControl is the account-disabled flag. With a value of 514
            // (0x202) the bit is set, so the account is disabled. With 512 it is clear, so the
            // account is enabled.
            return !Convert.ToBoolean(userAccountControl & 0x0002);
        }

        private string GetSchemaClassName(string path)
        {
            using (DirectoryEntry entry = new DirectoryEntry(path, username, password, System.DirectoryServices.AuthenticationTypes.Secure))
            {
                return entry.SchemaClassName;
            }
        }

        /// <summary>
        /// Comprueba si un objeto del directorio activo es un objeto de tipo grupo.
        /// </summary>
        /// <param name="path">Ruta LDAP del objeto a comprobar</param>
        /// <returns>True si el objeto es de tipo grupo, false en caso contrario</returns>
        public bool IsGroup(string path)
        {
            return GetSchemaClassName(path).Equals("group", System.StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Devuelve los usuarios que pertenecen a un objeto del directorio activo.
        /// </summary>
        /// <param name="path">Ruta LDAP del objeto</param>
        /// <param name="retrieveOnlyMailUsers">Indica si estarán incluidos sólo usuarios con dirección de correo electrónico</param>
        /// <returns>Lista de objetos UserMessage con la información de los usuarios que pertenecen al objeto</returns>
        public List<UserMessage> GetUsers(string path, bool retrieveOnlyMailUsers)
        {
            // Anything that is not a group is treated as a container and listed one level deep
            // only.
            if (IsGroup(path))
            {
                return this.GetGroupUsers(path, retrieveOnlyMailUsers);
            }
            else
            {
                return this.GetOUUsers(path, false, retrieveOnlyMailUsers);
            }
        }

        /// <summary>
        /// Obtiene un objeto usuario del directorio activo
        /// </summary>
        /// <param name="path">Ruta LDAP del usuario</param>
        /// <returns>Objeto UserMessage correspondiente al usuario</returns>
        public UserMessage GetUser(string path)
        {
            UserMessage user = null;
            using (DirectoryEntry entry = new DirectoryEntry(path, username, password, System.DirectoryServices.AuthenticationTypes.Secure))
            {
                // Existence is checked first so a missing object raises ObjectNotFoundException
                // rather than a COM error when properties are read.
                if (!Exists(entry))
                {
                    throw new ObjectNotFoundException(string.Format(Properties.Resources.DirectoryObjectNotFound, path));
                }

                user = GetUserFromDirectoryEntry(entry);
            }

            return user;
        }

        /// <summary>
        /// Comprueba si un determinado objeto de tipo DirectoryEntry existe físicamente.
        /// </summary>
        /// <param name="entry">Objeto directoryEntry a comprobar</param>
        /// <returns>True si existe, false en caso contrario</returns>
        public bool Exists(DirectoryEntry entry)
        {
            try
            {
                // Reading NativeObject forces the bind, which is when a missing object is
                // detected.
                return entry != null && entry.NativeObject != null;
            }
            catch (DirectoryServicesCOMException ex)
            {
                // Only extended error 8333 is treated as "does not exist". Any other directory
                // error propagates to the caller.
                if (ex.ExtendedError == 8333)
                {
                    return false;
                }
                else
                {
                    throw;
                }
            }
        }
    }
}
