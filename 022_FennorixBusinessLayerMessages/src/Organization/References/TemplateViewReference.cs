namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    /// <summary>
    /// A template view a member or role has permission on.
    /// </summary>
    [Serializable]
    public class TemplateViewReference
    {
        public Guid ViewId { get; set; }

        public string ViewName { get; set; }

        public Guid PackageId { get; set; }

        public string PackageName { get; set; }
    }
}
