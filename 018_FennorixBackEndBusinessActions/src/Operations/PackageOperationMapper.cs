/*
 * Converts package operation messages into operation objects with one AutoMapper mapper, built
 * from MappingProfile on first use and reused afterwards.
 */
using System.Collections.Generic;

using AutoMapper;

using Fennorix.BusinessLayer.Messages.Templates.Operations;

namespace Fennorix.BackEnd.BusinessActions.Operations
{
    public class PackageOperationMapper
    {
        private static IMapper mapper;

        private static IMapper GetMapper()
        {
            if (mapper == null)
            {
                MapperConfiguration config = new MapperConfiguration(cfg =>
                {
                    cfg.AddProfile<MappingProfile>();
                });
                mapper = config.CreateMapper();
            }

            return mapper;
        }

        public static List<PackageOperationBase> Map(List<PackageOperationMessage> operations)
        {
            // Each message maps to its matching operation subclass through the Include links in
            // MappingProfile, keeping input order.
            return operations.ConvertAll(o => GetMapper().Map<PackageOperationBase>(o));
        }
    }
}
