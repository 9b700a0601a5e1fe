using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Qframework.Client;
using Qframework.Common.Exceptions;
using Qframework.Common.Services;

namespace Qframework.Web
{
    /// <summary>
    /// Looks data source items up at the back end, through the Service; by default the back end is
    /// called with the Connector the site assigns when it starts.
    /// </summary>
    public static class DataSourceInfo
    {
        public const string ItemDescriptionOperation = "GetDataSourceItemDescription";

        public static Connector Connector { get; set; }

        public static IDataSourceService Service { get; set; } = new BackEndDataSourceService();

        /// <summary>
        /// The description of the item of the data domain whose key is value; the filters are
        /// passed as the lookup's parameters.
        /// </summary>
        public static string GetDataSourceItemDescription(Guid domainId, string value, NameValueCollection filters)
        {
            return Service.GetDataSourceItemDescription(domainId, value, filters);
        }

        private class BackEndDataSourceService : IDataSourceService
        {
            public string GetDataSourceItemDescription(Guid domainId, string value, NameValueCollection parameters)
            {
                if (Connector == null)
                {
                    throw new TechnicalException("DataSourceInfo.Connector is not set.");
                }

                var values = new Dictionary<string, string>();
                if (parameters != null)
                {
                    foreach (string key in parameters)
                    {
                        values[key] = parameters[key];
                    }
                }

                return Connector.Put<string>(ItemDescriptionOperation, new { DomainId = domainId, Value = value, Parameters = values });
            }
        }
    }
}
