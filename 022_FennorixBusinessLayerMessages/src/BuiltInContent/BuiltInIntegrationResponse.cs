/*
 * Response describing one integration by Id, Name and Description, plus the GroupId of the group
 * it belongs to.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class BuiltInIntegrationResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid GroupId { get; set; }
    }
}
