using Newtonsoft.Json.Converters;

namespace Fennorix.Web.Extensions
{
    /// <summary>
    /// Writes a DataTable as an array of row objects, and reads it back.
    /// </summary>
    public class JsonDataTableConverter : DataTableConverter
    {
    }
}
