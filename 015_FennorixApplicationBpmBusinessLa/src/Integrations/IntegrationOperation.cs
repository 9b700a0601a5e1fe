using System;

namespace Fennorix.Application.Bpm.BusinessLayer.Integrations
{
    /// <summary>
    /// An operation of an integration, as its list shows it.
    /// </summary>
    [Serializable]
    public class IntegrationOperation
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
