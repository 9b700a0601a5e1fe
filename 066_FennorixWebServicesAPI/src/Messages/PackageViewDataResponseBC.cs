/*
 * Same shape as the DataTable response, but holds a whole DataSet, so several tables can travel in
 * one reply under a single record count.
 */
using System.Data;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Fennorix.Web.Extensions;

namespace Fennorix.Web.ServicesAPI.Messages
{
    [DataContract]
    public class PackageViewDataResponseBC
    {
        /// <summary>
        /// Serialized by the DataSet converter; RecordsCount stays whatever the caller passed and
        /// is not derived from the tables.
        /// </summary>
        [DataMember]
        [JsonConverter(typeof(JsonDataSetConverter))]
        public DataSet Data { get; set; }

        [DataMember]
        public int RecordsCount { get; set; }

        public PackageViewDataResponseBC()
        {
        }

        public PackageViewDataResponseBC(DataSet data, int recordsCount)
        {
            Data = data;
            RecordsCount = recordsCount;
        }
    }
}
