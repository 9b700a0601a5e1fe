using System;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A page of a stored view's rows as the grid asks for it: the view, the search text, the sort
    /// column and order, and the rows' offset and count.
    /// </summary>
    public class ListSimpleRequest
    {
        public Guid ViewId { get; set; }
        public bool IsPersonal { get; set; }
        public string Search { get; set; }
        public string Sort { get; set; }
        public string Order { get; set; }
        public int Offset { get; set; }
        public int Limit { get; set; } = 10;
        public bool Invariant { get; set; }
    }
}
