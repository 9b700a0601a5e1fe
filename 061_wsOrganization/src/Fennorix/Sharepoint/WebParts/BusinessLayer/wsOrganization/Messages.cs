namespace Fennorix.Sharepoint.WebParts.BusinessLayer.wsOrganization
{
    /// <summary>
    /// The client view of WebOrganization's extended property of a user.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class ExtendedPropertyMessage
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// The client view of WebOrganization's notification service of a user.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class NotifierMessage
    {
        public string ServiceName { get; set; }

        public bool Enabled { get; set; }

        public bool UseForExternalNotifications { get; set; }
    }

    /// <summary>
    /// The client view of WebOrganization's security role of a user.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class SecurityRoleMessage
    {
        public System.Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; }
    }

    /// <summary>
    /// The client view of WebOrganization's substitution of a user.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public class SubstitutionMessage
    {
        public System.Guid SubstituteId { get; set; }

        public System.DateTime FromDate { get; set; }

        public System.DateTime ToDate { get; set; }
    }
}
