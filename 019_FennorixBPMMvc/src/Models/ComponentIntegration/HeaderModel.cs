using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// An HTTP header of a REST data source, as the data-source configuration holds it.
    /// </summary>
    [Serializable]
    public class HeaderModel : Fennorix.DataSource.Configuration.HeaderModel
    {
    }
}
