/*
 * Minimal response carrying only a connection parameter type's Id and Name.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.BuiltInContent
{
    public class SimpleConnectionParameterTypeResponse
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
