using System;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations
{
    /// <summary>
    /// One change to apply to a package checked out for edition; each kind of change is a subclass,
    /// mapped by the back end to the operation that applies it.
    /// </summary>
    [Serializable]
    public abstract class PackageOperationMessage
    {
    }
}
