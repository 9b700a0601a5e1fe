using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The items a package declares in the rows of their messages (Id, Name, Description, Configuration).
    /// </summary>
    internal static class PackageItemMessages
    {
        internal static T Fill<T>(T message, DataTable table, IEnumerable<PackageItem> items) where T : DataSet
        {
            foreach (var item in items)
                table.Rows.Add(item.Id.ToString(), item.Name, item.Description, item.Configuration);
            return message;
        }
    }
}
