/*
 * Adds a control type, a data type string and a list of key/value items to the shared name and
 * identifier fields; the item list starts empty rather than null.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared
{
    public class DomainBaseDto : ItemBaseDto
    {
        public ControlType ControlType { get; set; }

        public string DataType { get; set; }

        public List<DomainItemsDto> DomainItemsList { get; set; } = new List<DomainItemsDto>();

        public bool IsFromTemplateOrVersion { get; set; }
    }
}
