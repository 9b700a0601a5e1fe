using System;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A validation a package declares: an expression its steps check before a response, with its error message.
    /// </summary>
    public class Validation : PackageItem
    {
    }
}
