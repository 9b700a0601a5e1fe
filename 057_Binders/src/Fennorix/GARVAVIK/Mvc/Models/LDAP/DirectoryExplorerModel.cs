using System;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Models.LDAP
{
    /// <summary>
    /// What the directory explorer is opened for: the plain tree, or users picked (one or several)
    /// to import into a node or a user's data.
    /// </summary>
    public class DirectoryExplorerModel
    {
        public PanelType PanelType { get; set; }

        public bool IncludesUserTable { get; set; }

        public bool SingleSelection { get; set; }

        public bool IsUserSelect { get; set; }

        public Guid ItemId { get; set; }

        public string ItemName { get; set; }
    }
}
