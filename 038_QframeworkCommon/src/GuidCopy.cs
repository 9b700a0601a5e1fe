using System;

namespace Qframework.Common
{
    /// <summary>
    /// The new id a GuidCopyManager gave an original id, and the copied element it belongs to.
    /// </summary>
    public class GuidCopy
    {
        public Guid NewId { get; set; }

        public object Element { get; set; }
    }
}
