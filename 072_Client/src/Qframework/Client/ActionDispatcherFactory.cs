using System.Xml;
using Qframework.Common;
using Qframework.Common.Exceptions;

namespace Qframework.Client
{
	/// <summary>
	/// Makes the dispatcher a service node describes: connectionMethod, protocol, server, port and
	/// namespace attributes.
	/// </summary>
	public class ActionDispatcherFactory
	{
		public IActionDispatcher GetDispatcher(XmlNode serviceNode)
		{
			// A missing connectionMethod means Remoting. Any other method throws, with the method
			// name as the message.
			ConnectionMethod method = GlobalizationHelper.ParseEnum<ConnectionMethod>(XmlHelper.GetAttributeValue(serviceNode, "connectionMethod", ConnectionMethod.Remoting.ToString()));
			if (method != ConnectionMethod.Remoting)
				throw new TechnicalException(method.ToString());
			return new RemotingActionDispatcher(
				XmlHelper.GetAttributeValue(serviceNode, "protocol", "tcp"),
				XmlHelper.GetAttributeValue(serviceNode, "server"),
				XmlHelper.GetAttributeValue(serviceNode, "port", 0),
				XmlHelper.GetAttributeValue(serviceNode, "namespace"));
		}
	}
}
