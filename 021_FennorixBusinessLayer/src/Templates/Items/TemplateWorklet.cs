using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A worklet a version's steps refer to; its steps stand in its configuration.
    /// </summary>
    public class TemplateWorklet : PackageItem
    {
    }
}
