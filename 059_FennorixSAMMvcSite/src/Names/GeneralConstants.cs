namespace Fennorix.SAM.Mvc.Site
{
    /// <summary>
    /// The tenant panels' module, group, filter controls and formats.
    /// </summary>
    public static class GeneralConstants
    {
        public const string ModuleName = "Tenant";
        public const string ModuleNameLower = "tenant";
        /// <summary>
        /// Tracks GeneralColumns.General, so header and column name stay equal.
        /// </summary>
        public const string GeneralHeader = GeneralColumns.General;
        public const string Colons = ":";
        public const string FilterControlInput = "input";
        public const string FilterControlCheckbox = "checkbox";
        public const string FilterControlDate = "date";
        /// <summary>
        /// "u" is the universal sortable pattern, whose text sorts in time order.
        /// </summary>
        public const string UniversalDateSortableFormat = "u";
    }
}
