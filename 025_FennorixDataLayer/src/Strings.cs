namespace Fennorix.DataLayer
{
    /// <summary>
    /// Text patterns of stored values.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// A document data value, "id-version-name": group 1 the attachment id, group 2 its
        /// version, group 3 its name.
        /// </summary>
        public const string DocumentDataRegex = @"^([0-9a-fA-F]{8}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{4}-[0-9a-fA-F]{12})-(\d+)-(.*)$";
    }
}
