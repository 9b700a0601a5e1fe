using System;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A view picked in the views list.
    /// </summary>
    public class ViewExportModel
    {
        public Guid ListId { get; set; }
        public bool IsPersonal { get; set; }
        public string Name { get; set; }
    }
}
