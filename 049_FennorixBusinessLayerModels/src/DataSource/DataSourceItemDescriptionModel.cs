using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Models.DataSource
{
    /// <summary>
    /// A site's request for the text of one value of a data domain's source.
    /// </summary>
    public class DataSourceItemDescriptionModel
    {
        public Guid DomainId { get; set; }

        public string Value { get; set; }

        public Dictionary<string, string> Parameters { get; set; } = new Dictionary<string, string>();
    }
}
