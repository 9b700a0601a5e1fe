using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.Common;

namespace Fennorix.Application.Bpa.BusinessLayer
{
    /// <summary>
    /// A flow of the BPA's lists: one row of the host's flow list. The BPA calls a running flow in
    /// progress and a paused one on hold.
    /// </summary>
    [Serializable]
    public class Flow
    {
        /// <summary>
        /// The host's list column of each column the BPA shows; the others have no value here.
        /// </summary>
        private static readonly Dictionary<ListColumnType, string> ColumnNames = new Dictionary<ListColumnType, string>
        {
            { ListColumnType.CreationDate, "FlowStartDate" },
            { ListColumnType.FlowRef, "FlowNumber" },
            { ListColumnType.FlowTitle, "FlowName" },
            { ListColumnType.PackageTitle, "PackageName" },
            { ListColumnType.Check, "FlowStatus" }
        };

        public static readonly List<string> Columns = new List<string> { "FlowId", "FlowNumber", "FlowName", "PackageName", "FlowStartDate", "FlowStatus" };

        public Guid Id { get; set; }

        public long FlowRef { get; set; }

        public string Title { get; set; }

        public string PackageTitle { get; set; }

        public DateTime CreationDate { get; set; }

        public FlowStatus FlowStatus { get; set; }

        public static string ColumnOf(string columnType)
        {
            string name;
            return ColumnNames.TryGetValue((ListColumnType)Enum.Parse(typeof(ListColumnType), columnType), out name) ? name : ColumnNames[ListColumnType.CreationDate];
        }

        /// <summary>
        /// The status the host stores for a status the BPA shows.
        /// </summary>
        public static FlowStatus Stored(FlowStatus status)
        {
            return status == FlowStatus.InProgress ? FlowStatus.Active : status == FlowStatus.OnHold ? FlowStatus.Paused : status;
        }

        public static Flow FromRow(DataRow row)
        {
            var stored = (FlowStatus)Convert.ToInt32(row["FlowStatus"]);
            return new Flow
            {
                Id = (Guid)row["FlowId"],
                FlowRef = Convert.ToInt64(row["FlowNumber"]),
                Title = Convert.ToString(row["FlowName"]),
                PackageTitle = Convert.ToString(row["PackageName"]),
                CreationDate = Convert.ToDateTime(row["FlowStartDate"]),
                FlowStatus = stored == FlowStatus.Active ? FlowStatus.InProgress : stored == FlowStatus.Paused ? FlowStatus.OnHold : stored
            };
        }
    }
}
