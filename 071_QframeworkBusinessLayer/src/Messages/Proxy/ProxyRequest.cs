using System;

namespace Qframework.BusinessLayer.Messages.Proxy
{
    /// <summary>
    /// Asks for the C# source of a client proxy over the published operations, in Namespace.
    /// </summary>
    [Serializable]
    public class ProxyRequest
    {
        public string Namespace { get; set; }

        public string ClassName { get; set; }
    }
}
