/*
 * Plain response holding an integration group's Id and Name.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class BuiltInIntegrationGroupResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
