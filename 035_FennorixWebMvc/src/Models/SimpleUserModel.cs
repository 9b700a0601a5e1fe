using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A user as the flow pages name it.
    /// </summary>
    public class SimpleUserModel
    {
        public Guid Id { get; set; }
        public string DisplayName { get; set; }
    }
}
