using System.Data;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Paged table result; RecordsCount is carried separately from Data, so it can differ from the
    /// number of rows in Data.
    /// </summary>
    [DataContract]
    public class PackageViewDataResponse
    {
        [DataMember]
        public DataTable Data { get; set; }

        [DataMember]
        public int RecordsCount { get; set; }

        public PackageViewDataResponse()
        {
        }

        /// <summary>
        /// Stores the table as given; a null table is kept as null.
        /// </summary>
        public PackageViewDataResponse(DataTable data, int recordsCount)
        {
            Data = data;
            RecordsCount = recordsCount;
        }
    }
}
