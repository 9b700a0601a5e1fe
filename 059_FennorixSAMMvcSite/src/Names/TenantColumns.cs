namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The tenant table's fields and the tenant form's properties.
    /// </summary>
    public static class TenantColumns
    {
        public const string Id = "Id";
        public const string Name = "Name";
        public const string Type = "Type";
        public const string Active = "IsActive";
        public const string CreatedDate = "CreationDate";
    }
}
