/*
 * Input domain: the base domain fields plus a data source type string.
 */
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;

namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Input
{
    public class DomainInputDto : DomainBaseDto
    {
        public string DataSourceType { get; set; }
    }
}
