namespace Fennorix.BusinessLayer.DataFields
{
    /// <summary>
    /// One value of a data item, such as a default value of a template data item.
    /// </summary>
    public class DataInstance
    {
        public DataInstance()
        {
        }

        public DataInstance(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }
}
