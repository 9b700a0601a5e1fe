using System;

namespace Fennorix.DataSource.Configuration
{
    /// <summary>
    /// An HTTP header a REST data source sends.
    /// </summary>
    [Serializable]
    public class HeaderModel
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
