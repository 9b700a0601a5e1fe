using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A form of the properties of a data item's values.
    /// </summary>
    public class DataModelFormModel : SimpleFormModel
    {
    }
}
