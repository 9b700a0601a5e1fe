using System.Configuration;
using Qframework.Common;

namespace Qframework.BackEnd.Pipeline.Configuration
{
	/// <summary>
	/// The serviceReceivers section of the host's application configuration.
	/// </summary>
	public class ReceiversConfig : ConfigurationSection
	{
		/// <summary>
		/// The element is optional; when it is absent, reading Receivers gives an empty collection.
		/// </summary>
		[ConfigurationProperty("receivers", IsDefaultCollection = false)]
		[ConfigurationCollection(typeof(ReceiverElementCollection))]
		public ReceiverElementCollection Receivers
		{
			get { return (ReceiverElementCollection)this["receivers"]; }
		}
	}

	public class ReceiverElementCollection : ConfigurationElementCollection
	{
		protected override ConfigurationElement CreateNewElement()
		{
			return new ReceiverElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			var receiver = (ReceiverElement)element;
			// Entries are keyed as connectionMethod:protocol:port, for example
			// "Remoting:tcp:6000", so two receivers that differ only in enabled count as the same
			// entry.
			return receiver.ConnectionMethod + ":" + receiver.Protocol + ":" + receiver.Port;
		}
	}

	public class ReceiverElement : ConfigurationElement
	{
		[ConfigurationProperty("connectionMethod", IsRequired = true)]
		public ConnectionMethod ConnectionMethod
		{
			get { return (ConnectionMethod)this["connectionMethod"]; }
		}

		[ConfigurationProperty("enabled", DefaultValue = true)]
		public bool Enabled
		{
			get { return (bool)this["enabled"]; }
		}

		[ConfigurationProperty("protocol", DefaultValue = "tcp")]
		public string Protocol
		{
			get { return (string)this["protocol"]; }
		}

		/// <summary>
		/// An element that leaves out protocol and port is taken as tcp on port 6000.
		/// </summary>
		[ConfigurationProperty("port", DefaultValue = 6000)]
		public int Port
		{
			get { return (int)this["port"]; }
		}
	}
}
