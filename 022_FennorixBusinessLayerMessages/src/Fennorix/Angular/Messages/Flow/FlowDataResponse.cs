/*
 * Describes one flow data item: its identifier, name, an untyped value, its domain and its scope.
 */
using Fennorix.BusinessLayer.Messages.Qform;
using Fennorix.BusinessLayer.Messages.Shared;
using Qframework.Common;
using System;

namespace Fennorix.Angular.Messages.Flow
{
    public class FlowDataResponse 
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Declared as object, so the value's runtime type sets its serialized shape.
        /// </summary>
        public object Value { get; set; }
        public DomainResponse Domain { get; set; }
        public ItemScope Scope { get; set; }
    }
}
