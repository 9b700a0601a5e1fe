using System.Collections.Generic;

namespace Fennorix.GARVAVIK.Mvc.Models.Members
{
    /// <summary>
    /// The operations a user holds in effect on a node.
    /// </summary>
    public class UserOperationsModel
    {
        public string Name { get; set; }
        public List<string> Operations { get; set; } = new List<string>();
    }
}
