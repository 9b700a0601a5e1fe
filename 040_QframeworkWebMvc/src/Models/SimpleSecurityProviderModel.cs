/*
 * Stores a name, NetBIOS name and Fqdn as settable string properties over private fields, without
 * checks.
 */
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Qframework.Web.Mvc.Models
{
    public class SimpleSecurityProviderModel
    {
        #region [ Declarations ]
        /// <summary>
        /// All three fields stay null until set; no defaults are assigned.
        /// </summary>
        string name;
        string netBiosName;
        string fqdn;
        #endregion

        #region [ Properties ]
        public string Name { get { return name; } set { name = value; } }
        public string NetBiosName { get { return netBiosName; } set { netBiosName = value; } }
        public string Fqdn { get { return fqdn; } set { fqdn = value; } }
        #endregion
    }
}
