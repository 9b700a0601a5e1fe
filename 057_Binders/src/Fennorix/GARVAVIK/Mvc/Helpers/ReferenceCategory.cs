namespace Fennorix.GARVAVIK.Mvc.Helpers
{
    /// <summary>
    /// The kinds of reference the references panel lists a member's in.
    /// </summary>
    public enum ReferenceCategory
    {
        Group,
        FlowRole,
        ManagedMember,
        Permission,
        TemplateRole,
        Substitute,
        Flow,
        Package,
        Attachment,
        LogEntry
    }
}
