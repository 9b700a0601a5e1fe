using System;

namespace Fennorix.BPM.Mvc.Models.Request
{
    /// <summary>
    /// A package item as a panel posts it.
    /// </summary>
    public class SimplePackageRequest
    {
        public Guid Id { get; set; }
    }
}
