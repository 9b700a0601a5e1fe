namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// What an organization node validation reads the node of.
    /// </summary>
    public enum OrganizationNodeRequestType
    {
        None,
        Node,
        Organization,
        User,
        UserId,
        ExistingUser,
        NewGroup,
        Group,
        Member,
        Members,
        Role,
        Tool,
        UserNotification
    }
}
