using System;

namespace Qframework.Client
{
    /// <summary>
    /// Where the back-end API answers and which tool the client speaks for.
    /// </summary>
    [Serializable]
    public class ServerConfig
    {
        public ServerConfig()
        {
        }

        public ServerConfig(string url, string toolName, string controller = null)
        {
            Url = url;
            ToolName = toolName;
            Controller = controller;
        }

        /// <summary>
        /// Root address of the back-end API, e.g. http://127.0.0.1:8090/api.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Controller that serves operations named without a path, e.g. WebSite; an operation named
        /// with a path ("AIAssistant/Status") is taken from the root as it is.
        /// </summary>
        public string Controller { get; set; }

        /// <summary>
        /// The tool the client signs in to; sent on tool security requests.
        /// </summary>
        public string ToolName { get; set; }

        public int TimeoutSeconds { get; set; } = 100;
    }
}
