/*
 * Base fields shared by derived DTOs such as DomainBaseDto: a name, an identifier and a package
 * identifier.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared
{
    public class ItemBaseDto
    {
        public string Name { get; set; }
        public System.Guid Id { get; set; }
        public System.Guid PackageId { get; set; }
    }
}
