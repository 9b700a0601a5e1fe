using System;
using Fennorix.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.ExpressionTree;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A page of a work queue's tasks as its grid or view editor posts it.
    /// </summary>
    public class ListRequestWorkQueueModel
    {
        public Guid ViewId { get; set; }
        public string Search { get; set; }
        public string Sort { get; set; }
        public string Order { get; set; }
        public int Offset { get; set; }
        public int Limit { get; set; } = 10;
        public FilterExpressionModel FilterConditions { get; set; }
        public WorkQueueViewModel ExpressionModel { get; set; }
    }
}
