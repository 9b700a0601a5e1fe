using System;
using System.Collections;
using System.Configuration;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.ServiceProcess;
using Qframework.Common;

namespace Qframework.Messaging
{
    /// <summary>
    /// A service that sends notifications through senders of one type: it publishes a
    /// SenderEndpoint over .NET Remoting at tcp://host:port/SenderListener/&lt;type&gt; (appSettings
    /// SenderListenerPort, default 7790; RenewSessionMode; SecurityProtocol, default Tls12).
    /// </summary>
    public abstract class SenderListener : ServiceBase
    {
        private TcpChannel channel;
        private SenderEndpoint endpoint;

        protected SenderListener()
        {
            // Only "true", in any case, turns the mode on; a missing or any other value leaves it
            // off.
            RenewSessionMode = string.Equals(ConfigurationManager.AppSettings["RenewSessionMode"], "true", StringComparison.OrdinalIgnoreCase);
        }

        protected bool RenewSessionMode { get; private set; }

        internal string SenderType
        {
            get { return GetSenderType(); }
        }

        internal bool RenewsSessions
        {
            get { return RenewSessionMode; }
        }

        protected abstract string GetSenderType();

        protected abstract ISender CreateSender(string senderInitializationString, SecurityProtocolType securityProtocolType);

        internal ISender MakeSender(string senderInitializationString)
        {
            string protocol = ConfigurationManager.AppSettings["SecurityProtocol"];
            // A missing or empty setting gives Tls12. Any other value is parsed as a
            // SecurityProtocolType name, and a value Enum.Parse does not know throws here, each
            // time a sender is made, not at start.
            return CreateSender(senderInitializationString, string.IsNullOrEmpty(protocol) ? SecurityProtocolType.Tls12 : (SecurityProtocolType)Enum.Parse(typeof(SecurityProtocolType), protocol));
        }

        /// <summary>
        /// Publishes the listener's endpoint; the service's start, and the console start's.
        /// </summary>
        public void Start()
        {
            string port = ConfigurationManager.AppSettings["SenderListenerPort"];
            IDictionary properties = new Hashtable { { "port", string.IsNullOrEmpty(port) ? 7790 : int.Parse(port) }, { "name", "SenderListener" }, { "bindTo", "127.0.0.1" } };
            // Full lets calls carry types that the default Low level refuses, such as marshalled
            // object references.
            channel = new TcpChannel(properties, null, new BinaryServerFormatterSinkProvider { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(channel, false);
            RemotingServices.Marshal(endpoint = new SenderEndpoint(this), "SenderListener/" + GetSenderType());
            Tracer.Instance.Trace("Sender listener " + GetSenderType() + " started", TraceLevel.Info);
        }

        /// <summary>
        /// This hides ServiceBase.Stop rather than overriding it, so a call through a ServiceBase
        /// reference runs the base method. A second call, or one before Start, returns at once.
        /// </summary>
        public new void Stop()
        {
            if (channel == null)
                return;
            ChannelServices.UnregisterChannel(channel);
            RemotingServices.Disconnect(endpoint);
            channel = null;
        }

        protected override void OnStart(string[] args)
        {
            Start();
        }

        protected override void OnStop()
        {
            Stop();
        }
    }
}
