namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// How the extended properties of a search combine.
    /// </summary>
    public enum RestrictionType
    {
        And,
        Or
    }

    /// <summary>
    /// A security provider's directory; the members carry the names of Qframework.Common.DirectoryServicesType.
    /// </summary>
    public enum DirectoryServiceType
    {
        NTDomain,
        ActiveDirectory,
        Ldap,
        OAuth,
        AzureActiveDirectory,
        Fennorix,
        FennorixAuth,
        Microsoft,
        GoogleActiveDirectory,
        LDAP,
        GoogleDirectory,
        Local
    }

    /// <summary>
    /// What a security member is.
    /// </summary>
    public enum MemberType
    {
        User,
        Group,
        Node
    }

    /// <summary>
    /// What kind of security role an entry is.
    /// </summary>
    public enum RoleType
    {
        User,
        Group,
        Role
    }
}
