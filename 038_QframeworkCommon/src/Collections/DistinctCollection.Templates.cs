namespace Qframework.Common.Collections
{
    public partial class DistinctCollection<T>
    {
        /// <summary>
        /// The items as text, separated by the delimiter with the separator in place of its comma:
        /// Join(", ", "','") gives Start', 'Edit, which "('" and "')" make an SQL list ('Start', 'Edit').
        /// </summary>
        public string Join(string separator, string delimiter)
        {
            return string.Join(delimiter.Replace(",", separator), this);
        }
    }
}
