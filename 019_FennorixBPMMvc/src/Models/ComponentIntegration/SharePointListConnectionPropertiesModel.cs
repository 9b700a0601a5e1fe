using System;

namespace Fennorix.BPM.Mvc.Models.ComponentIntegration
{
    /// <summary>
    /// This adds nothing to its base; only its type tells it apart.
    /// </summary>
    [Serializable]
    public class SharePointListConnectionPropertiesModel : SharePointBaseListConnectionPropertiesModel
    {
    }
}
