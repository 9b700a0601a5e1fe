using System.Collections.Generic;
using System.Xml;

namespace Qframework.BackEnd.Pipeline
{
	/// <summary>
	/// The handlers of the actionHandlersRegistry by name.
	/// </summary>
	public static class PipelineHandlerConfigCache
	{
		private static Dictionary<string, XmlNode> handlers = new Dictionary<string, XmlNode>();

		public static void InitInstance(XmlNodeList handlerNodes)
		{
			// Swapped in whole. A later handler with the same name replaces an earlier one.
			var loaded = new Dictionary<string, XmlNode>();
			foreach (XmlNode handler in handlerNodes)
				if (handler is XmlElement)
					loaded[handler.Attributes["name"].Value] = handler;
			handlers = loaded;
		}

		public static XmlNode GetHandler(string name)
		{
			XmlNode handler;
			// An unknown name gives null rather than throwing.
			return handlers.TryGetValue(name, out handler) ? handler : null;
		}
	}
}
