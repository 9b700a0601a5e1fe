using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// An item a package declares and that its versions use by id: an event handler, an
    /// integration, a validation, a bot or a worklet; what it does is in its configuration.
    /// </summary>
    public abstract class PackageItem
    {
        public Guid Id { get; set; }

        public Guid PackageId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Configuration { get; set; }
    }
}
