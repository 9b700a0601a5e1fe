using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Models.DataSource
{
    /// <summary>
    /// A site's request for the items of a data domain's source, filtered by key or by text, with
    /// the values of the data the source depends on.
    /// </summary>
    public class DomainDataSourceModel
    {
        public Guid DomainId { get; set; }

        public string FilterDescriptionCriterion { get; set; }

        public string FilterIdString { get; set; }

        public string FilterDescriptionString { get; set; }

        public Dictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();
    }
}
