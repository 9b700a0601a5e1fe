using System;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// Base of a control's data-source configuration.
    /// </summary>
    [Serializable]
    public class DataSourceConfigBaseModel
    {
        public DataSourceType DataSourceType { get; set; }

        public Guid ParameterId { get; set; }
    }
}
