using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// An event handler a package declares: what runs when a flow of its templates reaches an event.
    /// </summary>
    public class TemplateEventHandler : PackageItem
    {
    }
}
