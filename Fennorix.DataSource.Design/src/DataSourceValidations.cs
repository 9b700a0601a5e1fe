using System;

namespace Fennorix.DataSource.Design
{
    /// <summary>
    /// What a data source's test checks, by the control it feeds.
    /// </summary>
    [Serializable]
    public class DataSourceValidations
    {
        public bool AreParametersSupported { get; set; }

        public bool IsDescriptionRequired { get; set; }

        public bool ShouldTestIdFilter { get; set; }

        public bool ShouldTestDescriptionFilter { get; set; }
    }
}
