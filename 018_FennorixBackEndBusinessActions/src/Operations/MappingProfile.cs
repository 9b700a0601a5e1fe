using System.Linq;
using System.Reflection;
using AutoMapper;
using Fennorix.BusinessLayer.Messages.Templates.Operations;

namespace Fennorix.BackEnd.BusinessActions.Operations
{
    internal sealed class MappingProfile : Profile
    {
        public MappingProfile()
        {
            // Message and operation types are looked up in the assemblies that define their base
            // classes, so subclasses elsewhere are not mapped.
            Assembly operationMessagesAssembly = typeof(PackageOperationMessage).Assembly;
            Assembly operationBusinessActionsAssembly = typeof(PackageOperationBase).Assembly;

            //Automapper for parent classes
            var createMap = CreateMap<PackageOperationMessage, PackageOperationBase>();

            //Retrieve all the "son" classes for PackageOperationMessage and PackageOperationBase
            var sourceTypes = operationMessagesAssembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(PackageOperationMessage)));

            var destinationTypes = operationBusinessActionsAssembly.GetTypes()
                .Where(t => t.IsSubclassOf(typeof(PackageOperationBase)));
            
            // A message XOperationMessage maps only to the operation class XOperation; a message with
            // no such operation is skipped, and mapping it fails at runtime.
            foreach (var sourceType in sourceTypes)
            {
                var destinationType = destinationTypes.FirstOrDefault(t => t.Name + "Message" == sourceType.Name);
                if (destinationType != null)
                {
                    CreateMap(sourceType, destinationType);
                    // Including each pair in the base map lets Map<PackageOperationBase> build the
                    // matching subclass from the runtime message type.
                    createMap.Include(sourceType, destinationType);
                }
            }
        }
    }
}
