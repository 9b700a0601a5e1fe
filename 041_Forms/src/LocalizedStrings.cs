using System.Drawing;
using System.Resources;

/// <summary>
/// The members of the resource class that the forms read; LocalizedStrings.resx holds each key as
/// its text and blank images.
/// </summary>
internal sealed partial class LocalizedStrings
{
    /// <summary>
    /// The base name "LocalizedStrings" has no namespace, so the embedded resource must carry
    /// exactly that name. The manager is created on first use.
    /// </summary>
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
                resourceMan = new ResourceManager("LocalizedStrings", typeof(LocalizedStrings).Assembly);
            return resourceMan;
        }
    }

    /// <summary>
    /// GetObject returns null for a missing key, and the cast lets that null through rather than
    /// throwing.
    /// </summary>
    internal static Bitmap IMG_NODE => (Bitmap)ResourceManager.GetObject("IMG_NODE", resourceCulture);

    internal static Bitmap IMG_DATA => (Bitmap)ResourceManager.GetObject("IMG_DATA", resourceCulture);

    internal static string ROOT => ResourceManager.GetString("ROOT", resourceCulture);

    internal static string WARNING_RESET_ALLOWED_REQUIRED_ACTUATIONS => ResourceManager.GetString("WARNING_RESET_ALLOWED_REQUIRED_ACTUATIONS", resourceCulture);

    internal static string PROCEDURE_ERROR_SELECT_NOTIFY_PEOPLE_MSG()
    {
        return ResourceManager.GetString("PROCEDURE_ERROR_SELECT_NOTIFY_PEOPLE_MSG", resourceCulture);
    }

    internal static string ac()
    {
        return ResourceManager.GetString("ac", resourceCulture);
    }

    internal static string ad()
    {
        return ResourceManager.GetString("ad", resourceCulture);
    }
}
