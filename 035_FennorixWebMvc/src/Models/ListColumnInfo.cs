using System;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// What a list column's id names: a system column (a ListColumnType's name), or a template
    /// datum or role by its id ("CustomApplicationData:id", "CustomTemplateRole:id", or a bare id for
    /// a datum).
    /// </summary>
    public class ListColumnInfo
    {
        public ListColumnInfo(string id)
        {
            Id = id;
            var parts = (id ?? string.Empty).Split(':');
            if (Guid.TryParse(parts[parts.Length - 1], out Guid itemId))
            {
                ItemId = itemId;
                ColumnType = parts.Length > 1 && parts[0] == ListColumnType.CustomTemplateRole.ToString()
                    ? ListColumnType.CustomTemplateRole : ListColumnType.CustomApplicationData;
            }
            else if (Enum.TryParse(id, out ListColumnType columnType))
            {
                ColumnType = columnType;
            }
        }

        public string Id { get; }
        public string Name { get; set; }
        public ListColumnType ColumnType { get; }
        public Guid? ItemId { get; }
        public bool IsApplicationData => ColumnType == ListColumnType.CustomApplicationData;
        public bool IsTemplateRole => ColumnType == ListColumnType.CustomTemplateRole;
    }
}
