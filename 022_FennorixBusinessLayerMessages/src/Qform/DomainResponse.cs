/*
 * Pairs a domain identifier and maximum length with its control configuration, which stays null
 * unless assigned.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Qform
{
    public class DomainResponse
    {
        public System.Guid Id { get; set; }

        public int MaxLength { get; set; }

        public ControlConfigurationResponse ControlConfiguration { get; set; }
    }
}
