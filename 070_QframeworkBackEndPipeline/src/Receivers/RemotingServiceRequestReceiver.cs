using System;
using System.Collections.Generic;
using Qframework.Common;

using System.Runtime.Remoting.MetadataServices;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;

namespace Qframework.BackEnd.Pipeline.Receivers
{
    /// <summary>
    /// Implementa um recptor de casos de uso que suporta Remoting.
    /// </summary>
    public class RemotingServiceRequestReceiver : MarshalByRefObject, IRemoteServiceActionUntyped
    {
        private static IChannel _channel;

        private static string _protocol;
        /// <summary>
        /// Protocolo utilizado para expor o caso de uso. Os valores podem tanto de HTTP (apache, IIS, etc.), TCP ou IPC.
        /// Valores válidos: IPC (Inter-Process-Communication – Standardta na qframework.config), TCP, HTTP.
        /// </summary>
        public static string Protocol
        {
            get { return RemotingServiceRequestReceiver._protocol; }
            set { RemotingServiceRequestReceiver._protocol = value; }
        }
	
        private static bool _enabled;
        /// <summary>
        /// Indica se o receptor de requisições Remoting está ativo ou não.
        /// </summary>
        public static bool Enabled
        {
            get { return RemotingServiceRequestReceiver._enabled; }
            set { RemotingServiceRequestReceiver._enabled = value; }
        }

        private static int _port;
        /// <summary>
        /// Porta de comunicação para Remoting.
        /// </summary>
        public static int Port
        {
            get { return RemotingServiceRequestReceiver._port; }
            set { RemotingServiceRequestReceiver._port = value; }
        }

        /// <summary>
        /// Construtor estático que inicializa o receptor de casos de uso usando Remoting
        /// </summary>
        static RemotingServiceRequestReceiver()
        {
            // Defaults until callers set them before StartService: IPC on port 6000.
            _protocol = "ipc";
            _enabled = true;
            _port = 6000;

            // With custom errors off, remote callers receive full exception details instead of a
            // generic message.
            RemotingConfiguration.CustomErrorsMode = CustomErrorsModes.Off;
        }

        #region IRemoteServiceActionUntyped Members

        /// <summary>
        /// Executa uma ação utilizando Remoting.
        /// </summary>
        /// <param name="actionName">Nome da ação a ser executada.</param>
        /// <param name="request">Objeto de requisição da ação.</param>
        /// <returns>O resultado da execução da ação.</returns>
        public object Execute(string actionName, object request)
        {
            // Argument order differs from this method's parameters: request first, then action
            // name.
            return ServiceInterface.DispatchAction(request, actionName);
        }

        #endregion

        /// <summary>
        /// Publica uma ação no em uma URL específica.
        /// </summary>
        /// <param name="act">Objeto que contém informações da ação a ser publicada.</param>
        public static void PublishAction(ServiceActionInfo act)
        {
            // SingleCall creates a new receiver object for every remote call. The URI is
            // "<namespace>/<action>.b2u", so "Orders" and "Create" give "Orders/Create.b2u".
            RemotingConfiguration.RegisterWellKnownServiceType(typeof(RemotingServiceRequestReceiver),
                act.ActionInf.Namespace + "/" + act.ActionName + ".b2u",
                WellKnownObjectMode.SingleCall);

            RemotingConfiguration.IsActivationAllowed(typeof(RemotingServiceRequestReceiver));


            Tracer.Instance.Trace("Publicando URL " + Protocol + "://" + System.Net.Dns.GetHostName() + ":" + Port.ToString() + "/" 
                + act.ActionInf.Namespace + "/" + act.ActionName + ".b2u", TraceLevel.Debug);
        }

        /// <summary>
        /// Inicia o serviço de receptor de requisições via Remoting.
        /// </summary>
        public static void StartService()
        {
            System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider serverProvider
                = new System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider();

            // Low restricts remote deserialization to the basic type set.
            serverProvider.TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

            
            System.Collections.IDictionary properties = new System.Collections.Hashtable();
            properties.Add("port", Port);
            properties.Add("exclusiveAddressUse", false);

            // Matching ignores case. Any value other than "ipc" or "http", including "tcp", falls
            // through to TCP. A null Protocol throws here.
            switch (Protocol.ToLower())
            {
                case "ipc":
                    // IPC has no TCP port, so the port number becomes the pipe name, e.g. 6000
                    // gives "6000".
                    properties["portName"] = Port.ToString();
                    _channel = new System.Runtime.Remoting.Channels.Ipc.IpcChannel(properties, null, serverProvider);
                    break;
                case "http":
                    _channel = new System.Runtime.Remoting.Channels.Http.HttpChannel(properties, null, serverProvider);

                    break;
                default:
                    _channel = new System.Runtime.Remoting.Channels.Tcp.TcpChannel(properties, null, serverProvider);
                    break;
            }

            // Only one channel is held; a second StartService replaces _channel and the first can
            // no longer be stopped through StopService.
            ChannelServices.RegisterChannel(_channel, false);
        }

        /// <summary>
        /// Pára o serviço de receptor de requisições via Remoting
        /// </summary>
        public static void StopService()
        {
            // Unregisters first, then stops listening, then drops the reference so the channel can
            // be collected.
            ChannelServices.UnregisterChannel(_channel);

            if (_channel is IChannelReceiver)
                (_channel as IChannelReceiver).StopListening(null);

            _channel = null;
            GC.Collect();
        }
    }
}
