using System;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace Fennorix.Steps.RunTime.RemoteScripting.WcfUtilities
{
    /// <summary>
    /// Makes a WCF contract serialize with the NetDataContractSerializer, so that the shared .NET
    /// types (exceptions, contexts) cross the wire as they are.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public sealed class NetDataContractBehaviorAttribute : Attribute, IContractBehavior
    {
        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // The serializer must be swapped on both client and service; a side left on the plain
            // data contract serializer cannot read the other's messages.
            Replace(contractDescription);
        }

        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
            Replace(contractDescription);
        }

        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {
        }

        private static void Replace(ContractDescription contractDescription)
        {
            // Only operations that already use the data contract serializer are switched; others
            // keep their format.
            foreach (OperationDescription operation in contractDescription.Operations)
            {
                var existing = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (existing != null)
                {
                    operation.Behaviors.Remove(existing);
                    // Built from the operation so the base behavior keeps that operation's
                    // settings.
                    operation.Behaviors.Add(new NetDataContractOperationBehavior(operation));
                }
            }
        }

        private sealed class NetDataContractOperationBehavior : DataContractSerializerOperationBehavior
        {
            public NetDataContractOperationBehavior(OperationDescription operation)
                : base(operation)
            {
            }

            public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns, System.Collections.Generic.IList<Type> knownTypes)
            {
                // Type, names and known types are ignored: NetDataContractSerializer writes the
                // CLR types into the XML, so both ends need the same assemblies.
                return new NetDataContractSerializer();
            }

            public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name, XmlDictionaryString ns, System.Collections.Generic.IList<Type> knownTypes)
            {
                return new NetDataContractSerializer();
            }
        }
    }
}
