using System;

namespace Qframework.Common.Forms
{
    /// <summary>
    /// An object known by its id.
    /// </summary>
    public interface IIdentifiable
    {
        Guid Id { get; }
    }
}
