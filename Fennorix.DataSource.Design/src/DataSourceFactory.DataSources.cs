using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.DataSource.Design
{
    public static partial class DataSourceFactory
    {
        /// <summary>
        /// The kinds of data source a data domain can take its values from, none first.
        /// </summary>
        public static List<DataSourceType> GetDataSources()
        {
            return new List<DataSourceType> { DataSourceType.None, DataSourceType.List, DataSourceType.Database, DataSourceType.WebService, DataSourceType.RestWebService,
                DataSourceType.SharePointList, DataSourceType.SharePointOnlineList };
        }
    }
}
