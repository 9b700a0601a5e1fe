/*
 * Pairs a column name with a property name as two plain read-write strings, with no checks; both
 * start null.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class PropertyToColumnMapping
    {
        private string _columnName;
        private string _property;

        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        public string Property
        {
            get { return _property; }
            set { _property = value; }
        }
    }
}
