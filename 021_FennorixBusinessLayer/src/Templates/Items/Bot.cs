using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A bot a package declares, and the user it runs its jobs as.
    /// </summary>
    public class Bot : PackageItem
    {
        public Guid ExecutableBy { get; set; }
    }
}
