using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.GARVAVIK.Mvc.Models.Components;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.GARVAVIK.Mvc.Models.LDAP
{
    /// <summary>
    /// The directory explorer's control: the providers' directory tree and, unless only the tree is
    /// shown, the table of a unit's users and the box of the users picked from it.
    /// </summary>
    public class LDAPSelectorModel : PropertyModel
    {
        public GARVAVIKControlType GARVAVIKControlType { get; set; }

        public bool OnlyTree { get; set; }

        public bool SingleUserSelect { get; set; }

        public bool IsUserDataImport { get; set; }

        public List<SecurityProviderModel> SecurityProviders { get; set; }

        public TreeModel TreeModel { get; set; }

        public TablePropertyModel UserTableModel { get; set; }

        public PropertyModel UserSelectionModel { get; set; }
    }
}
