using System;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A template version read for its working copy (the form designer reads a version this way).
    /// </summary>
    public class TemplateVersionTemp : TemplateVersion
    {
        public TemplateVersionTemp(Guid id)
        {
            Id = id;
        }
    }
}
