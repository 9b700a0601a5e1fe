/*
 * Selects between two styles: Checkbox (0, the default) and Switch (1).
 */
namespace Qframework.Web.Mvc.Models
{
    public enum CheckboxStyle
    {
        Checkbox = 0,
        Switch = 1
    }
}
