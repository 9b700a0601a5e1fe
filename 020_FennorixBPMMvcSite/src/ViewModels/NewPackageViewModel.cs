using System;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    /// <summary>
    /// The fields the new-package panel posts.
    /// </summary>
    public class NewPackageViewModel
    {
        public Guid ContainerId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }
    }
}
