namespace Fennorix.SAM.Mvc.Helpers
{
    /// <summary>
    /// The system admin site's form properties beyond the shared PropertiesHelper's.
    /// </summary>
    public static class SAMPropertiesHelper
    {
    }
}
