using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A property of the designer's panels that lays out other properties in groups of its own.
    /// </summary>
    public class BPMPropertiesContainerModel : PropertiesContainerModel
    {
    }
}
