using System.Collections.Generic;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// Handles the grouping of bars when using <see cref="ChartTraceType.Bar"/>
    /// </summary>
    public enum ChartBarMode
    {
        /// <summary>
        /// The bars will be group next to one another
        /// </summary>
        Group,

        /// <summary>
        /// The bars will be stacked on top of one another
        /// </summary>
        Stack,
    }
}
