/*
 * Serializable output domain: the base domain fields plus a description.
 */
using System;

using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Output
{
    [Serializable]
    public class DomainOutputDto : DomainBaseDto
    {
        public string Description { get; set; }
    }
}
