using System;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The working copy of a checked-out version, kept apart from the checked-in version.
    /// </summary>
    [Serializable]
    public class TemplateVersionTempRequestResponse : TemplateVersionRequestResponse
    {
    }
}
