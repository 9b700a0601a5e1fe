namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// One value of a flow datum, with the description its data source gives it.
    /// </summary>
    public class DataInstanceValue
    {
        public string Value { get; set; }
        public string Description { get; set; }
    }
}
