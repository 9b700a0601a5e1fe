using System;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A page about one flow: the flow, its version and its number.
    /// </summary>
    public class FlowViewModelBase
    {
        public Guid FlowId { get; set; }
        public Guid VersionId { get; set; }
        public InteractionItemModel FlowCorrelativeId { get; set; }
    }
}
