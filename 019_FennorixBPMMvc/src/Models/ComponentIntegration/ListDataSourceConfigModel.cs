using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    [Serializable]
    public class ListDataSourceConfigModel : DataSourceConfigBaseModel
    {
        /// <summary>
        /// Items starts as an empty list, so callers can add without a null check.
        /// </summary>
        public List<ListDataItemModel> Items { get; set; } = new List<ListDataItemModel>();
    }
}
