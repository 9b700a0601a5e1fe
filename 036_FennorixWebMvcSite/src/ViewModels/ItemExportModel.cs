using System;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// An item picked in a list to export.
    /// </summary>
    public class ItemExportModel
    {
        public Guid Id { get; set; }
        public bool IsPersonal { get; set; }
    }
}
