using System;
using System.Xml;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.BackEnd.Pipeline.Properties;

namespace Qframework.BackEnd.Pipeline.Configuration
{
	/// <summary>
	/// A handler of the actionHandlersRegistry: name, type, activationMode, shareInstance and
	/// its configuration as first child.
	/// </summary>
	public class HandlerConfig
	{
		public HandlerConfig(XmlNode config)
		{
			Name = XmlHelper.GetAttributeValue(config, "name");
			HType = XmlHelper.GetAttributeValue(config, "type");
			ShareInstance = XmlHelper.GetAttributeValue(config, "shareInstance", false);
			// The element's first child node, of whatever kind; null when the element has none.
			Config = config.FirstChild;
			try
			{
				// Any parse failure becomes a TechnicalException that names the handler.
				ActivationMode = GlobalizationHelper.ParseEnum<HandlerActivationMode>(XmlHelper.GetAttributeValue(config, "activationMode"));
			}
			catch (Exception ex)
			{
				throw new TechnicalException(string.Format(Resources.BadHandlerActivationMode, Name), ex);
			}
			// With false, an unresolved type gives null instead of throwing, so the error below
			// can name the handler.
			HandlerType = Type.GetType(HType, false);
			if (HandlerType == null)
				throw new TechnicalException(string.Format(Resources.BadHandlerType, HType, Name));
		}

		public string Name { get; private set; }
		public string HType { get; private set; }
		public Type HandlerType { get; private set; }
		public bool ShareInstance { get; private set; }
		public HandlerActivationMode ActivationMode { get; private set; }
		public XmlNode Config { get; private set; }
	}
}
