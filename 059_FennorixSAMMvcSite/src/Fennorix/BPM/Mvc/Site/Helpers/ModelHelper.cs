using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Site.Helpers
{
    /// <summary>
    /// Helper methods for building models.
    /// </summary>
    public static class ModelHelper
    {
        /// <summary>
        /// Gets the operations available in the security tools.
        /// </summary>
        /// <returns>The list of security tool operations.</returns>
        public static List<ToolOperation> GetSecurityToolOperations()
        {
            // The casts rely on the numeric values of ToolOperation, so renumbering the enum
            // changes which operations appear. The list keeps this order, not numeric order.
            return new List<ToolOperation>
            {
                (ToolOperation)2,
                (ToolOperation)0,
                (ToolOperation)3,
                (ToolOperation)1
            };
        }
    }
}
