using System;

namespace Fennorix.DataSource.Configuration
{
    /// <summary>
    /// Base of the configurations of a data domain's data source (a database query, a web service,
    /// a list); each kind of source derives from it.
    /// </summary>
    [Serializable]
    public abstract class DataSourceConfigBase
    {
    }
}
