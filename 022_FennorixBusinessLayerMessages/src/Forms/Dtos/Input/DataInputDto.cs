/*
 * Input for a data item: the base item fields plus the domain's id and name.
 */
using System;

using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Input
{
    public class DataInputDto : ItemBaseDto
    {
        public Guid DomainId { get; set; }
        public string DomainName { get; set; }
    }
}
