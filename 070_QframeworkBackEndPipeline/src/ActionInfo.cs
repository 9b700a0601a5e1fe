using System.Xml;

namespace Qframework.BackEnd.Pipeline
{
	/// <summary>
	/// One action of the back-end configuration: the business type and method it runs.
	/// </summary>
	public class ActionInfo
	{
		public ActionInfo(string name, string typeAndAssembly, string entryPoint, string traceMode, string culture, string hashKey, string publishMethod, int timeOut, bool enableCaching, XmlNode config)
		{
			Name = name;
			TypeAndAssembly = typeAndAssembly;
			EntryPoint = entryPoint;
			TraceMode = traceMode;
			Culture = culture;
			HashKey = hashKey;
			PublishMethod = publishMethod;
			TimeOut = timeOut;
			EnableCaching = enableCaching;
			Config = config;
		}

		public string Name { get; private set; }
		public string TypeAndAssembly { get; private set; }
		public string EntryPoint { get; private set; }
		public string TraceMode { get; private set; }
		public string Culture { get; private set; }
		public string HashKey { get; private set; }
		public string PublishMethod { get; private set; }
		public int TimeOut { get; private set; }
		public bool EnableCaching { get; private set; }
		public XmlNode Config { get; private set; }

		/// <summary>
		/// The assembly of the action's type: the folder the action is published under.
		/// </summary>
		public string Namespace
		{
			get
			{
				int comma = TypeAndAssembly.IndexOf(',');
				return comma < 0 ? TypeAndAssembly : TypeAndAssembly.Substring(comma + 1).Trim();
			}
		}
	}
}
