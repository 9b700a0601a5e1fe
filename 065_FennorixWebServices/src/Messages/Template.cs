using System;
using System.Runtime.Serialization;
using Fennorix.Common;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Identifies a process template together with one of its versions, by id and by name.
    /// </summary>
    [DataContract]
    public class Template
    {
        [DataMember]
        public Guid TemplateId { get; set; }

        [DataMember]
        public Guid VersionId { get; set; }

        [DataMember]
        public string TemplateName { get; set; }

        [DataMember]
        public string VersionName { get; set; }

        public Template()
        { }

        /// <summary>
        /// Keeps TemplateId and VersionId together, so a template reference always names a specific
        /// version.
        /// </summary>
        public Template(Guid templateId, Guid versionId, string templateName, string versionName)
        {
            TemplateId = templateId;
            VersionId = versionId;
            TemplateName = templateName;
            VersionName = versionName;
        }
    }
}
