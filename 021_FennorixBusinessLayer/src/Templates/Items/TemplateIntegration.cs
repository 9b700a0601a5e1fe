using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// An integration a package declares: a call to an outside system its steps make.
    /// </summary>
    public class TemplateIntegration : PackageItem
    {
    }
}
