namespace Fennorix.GARVAVIK.Mvc.Site
{
    /// <summary>
    /// The fields of the directory explorer's user rows.
    /// </summary>
    public static class ColumnNames
    {
        /// <summary>
        /// Each value equals its constant's name, underscore in Employee_id included; change a
        /// value only together with the row field it names.
        /// </summary>
        public const string Selected = "Selected";
        public const string Type = "Type";
        public const string Name = "Name";
        public const string Description = "Description";
        public const string Email = "Email";
        public const string Nickname = "Nickname";
        public const string Address = "Address";
        public const string PostalCode = "PostalCode";
        public const string City = "City";
        public const string DistinguishedName = "DistinguishedName";
        public const string Employee_id = "Employee_id";
        public const string LoginName = "LoginName";
        public const string Picture = "Picture";
        public const string MainEmail = "MainEmail";
        public const string Id = "Id";
    }
}
