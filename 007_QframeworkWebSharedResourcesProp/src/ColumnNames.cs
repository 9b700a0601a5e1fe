namespace Qframework.Web.Shared.Resources
{
    /// <summary>
    /// The fields of a log table's rows, which its columns and scripts name.
    /// </summary>
    public static partial class ColumnNames
    {
        public const string TimeStamp = "TimeStamp";
        public const string MemberName = "MemberName";
        public const string IpAddress = "IpAddress";
        public const string MacAddress = "MacAddress";
        public const string IsValidEntry = "IsValidEntry";
        public const string ActionName = "ActionName";
    }
}
