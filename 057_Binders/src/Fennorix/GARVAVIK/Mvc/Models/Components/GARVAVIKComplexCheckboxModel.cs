using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Models.Components
{
    /// <summary>
    /// The organization site's complex checkbox; ComplexCheckboxRenderer renders it as the
    /// framework's, with the site's control renderer for its sub-component.
    /// </summary>
    public class GARVAVIKComplexCheckboxModel : ComplexCheckboxModel
    {
    }
}
