using System;

namespace Qframework.BackEnd.Messages
{
    /// <summary>
    /// The reply of an operation that returns nothing.
    /// </summary>
    [Serializable]
    public class VoidResponse
    {
    }
}
