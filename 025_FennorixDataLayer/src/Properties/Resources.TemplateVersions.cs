namespace Fennorix.DataLayer.Properties {

    /// <summary>
    ///   The SQL Server statements of the template version adapter: the pieces it joins with the values of a
    ///   step, timed action, connection, version row or form, over the SQL Server layout they name.
    /// </summary>
    internal partial class Resources {

        /// <summary>
        /// Every getter looks its text up by key on each call, in resourceCulture, and gets null
        /// instead of an exception when the key has no entry.
        /// </summary>
        internal static string SqlDbNull {
            get {
                return ResourceManager.GetString("SqlDbNull", resourceCulture);
            }
        }

        internal static string SqlQuote {
            get {
                return ResourceManager.GetString("SqlQuote", resourceCulture);
            }
        }

        /// <summary>
        /// The adapter joins these pieces with values, so changing a piece's text changes the
        /// statements built from it.
        /// </summary>
        internal static string FieldsDelimiter {
            get {
                return ResourceManager.GetString("FieldsDelimiter", resourceCulture);
            }
        }

        internal static string QueryClosingParentheses {
            get {
                return ResourceManager.GetString("QueryClosingParentheses", resourceCulture);
            }
        }

        internal static string FieldValueDelClosePar {
            get {
                return ResourceManager.GetString("FieldValueDelClosePar", resourceCulture);
            }
        }

        internal static string TemplateCustomForm {
            get {
                return ResourceManager.GetString("TemplateCustomForm", resourceCulture);
            }
        }

        /// <summary>
        /// The key keeps the spelling "Verison", which the resource entry must share. The property
        /// name can change, but this string must match the entry exactly.
        /// </summary>
        internal static string TsVersionVerisonStepDelete {
            get {
                return ResourceManager.GetString("TsVersionVerisonStepDelete", resourceCulture);
            }
        }

        /// <summary>
        /// The Ts getters read the pieces for a step's columns. If a column is added or renamed in
        /// one place, the insert pieces must match it.
        /// </summary>
        internal static string TsName {
            get {
                return ResourceManager.GetString("TsName", resourceCulture);
            }
        }

        internal static string TsDescription {
            get {
                return ResourceManager.GetString("TsDescription", resourceCulture);
            }
        }

        internal static string TsConfiguration {
            get {
                return ResourceManager.GetString("TsConfiguration", resourceCulture);
            }
        }

        internal static string TsGraphicConfiguration {
            get {
                return ResourceManager.GetString("TsGraphicConfiguration", resourceCulture);
            }
        }

        internal static string TsResponses {
            get {
                return ResourceManager.GetString("TsResponses", resourceCulture);
            }
        }

        internal static string TsScope {
            get {
                return ResourceManager.GetString("TsScope", resourceCulture);
            }
        }

        internal static string TsCustomFormId {
            get {
                return ResourceManager.GetString("TsCustomFormId", resourceCulture);
            }
        }

        internal static string TsHelpText {
            get {
                return ResourceManager.GetString("TsHelpText", resourceCulture);
            }
        }

        internal static string TsRequiresSignature {
            get {
                return ResourceManager.GetString("TsRequiresSignature", resourceCulture);
            }
        }

        internal static string TsSendsNotifications {
            get {
                return ResourceManager.GetString("TsSendsNotifications", resourceCulture);
            }
        }

        internal static string TsReferenceTemplateId {
            get {
                return ResourceManager.GetString("TsReferenceTemplateId", resourceCulture);
            }
        }

        internal static string TsParentStep {
            get {
                return ResourceManager.GetString("TsParentStep", resourceCulture);
            }
        }

        internal static string TsAlternativeUserId {
            get {
                return ResourceManager.GetString("TsAlternativeUserId", resourceCulture);
            }
        }

        internal static string TsAlternativeAddresseeId {
            get {
                return ResourceManager.GetString("TsAlternativeAddresseeId", resourceCulture);
            }
        }

        internal static string TsOnceOnly {
            get {
                return ResourceManager.GetString("TsOnceOnly", resourceCulture);
            }
        }

        /// <summary>
        /// This piece and FsEndQuery are used in the step statements beside the tenant filter.
        /// Their text decides where the statement closes.
        /// </summary>
        internal static string FsFilterForTenant {
            get {
                return ResourceManager.GetString("FsFilterForTenant", resourceCulture);
            }
        }

        internal static string FsEndQuery {
            get {
                return ResourceManager.GetString("FsEndQuery", resourceCulture);
            }
        }

        internal static string TsVersionStepInsert {
            get {
                return ResourceManager.GetString("TsVersionStepInsert", resourceCulture);
            }
        }

        internal static string IvInsert {
            get {
                return ResourceManager.GetString("IvInsert", resourceCulture);
            }
        }

        /// <summary>
        /// The key keeps the "Verison" spelling, as TsVersionVerisonStepDelete does, and must stay
        /// equal to the resource entry's name.
        /// </summary>
        internal static string TafVersionVerisonActionDelete {
            get {
                return ResourceManager.GetString("TafVersionVerisonActionDelete", resourceCulture);
            }
        }

        internal static string TafTimeAction {
            get {
                return ResourceManager.GetString("TafTimeAction", resourceCulture);
            }
        }

        internal static string TafFilter {
            get {
                return ResourceManager.GetString("TafFilter", resourceCulture);
            }
        }

        internal static string IafInsert {
            get {
                return ResourceManager.GetString("IafInsert", resourceCulture);
            }
        }

        internal static string CnVersionVersionConnectionDelete {
            get {
                return ResourceManager.GetString("CnVersionVersionConnectionDelete", resourceCulture);
            }
        }

        /// <summary>
        /// The Cn getters read the pieces for a connection's ends, steps and connectors. The
        /// connection insert relies on them.
        /// </summary>
        internal static string CnFromStep {
            get {
                return ResourceManager.GetString("CnFromStep", resourceCulture);
            }
        }

        internal static string CnToStep {
            get {
                return ResourceManager.GetString("CnToStep", resourceCulture);
            }
        }

        internal static string TscGraphicsConfiguration {
            get {
                return ResourceManager.GetString("TscGraphicsConfiguration", resourceCulture);
            }
        }

        internal static string TscId {
            get {
                return ResourceManager.GetString("TscId", resourceCulture);
            }
        }

        internal static string CnFromConnector {
            get {
                return ResourceManager.GetString("CnFromConnector", resourceCulture);
            }
        }

        internal static string CnToConnector {
            get {
                return ResourceManager.GetString("CnToConnector", resourceCulture);
            }
        }

        internal static string CnConnectionEnd {
            get {
                return ResourceManager.GetString("CnConnectionEnd", resourceCulture);
            }
        }

        internal static string CnAssociationEnd {
            get {
                return ResourceManager.GetString("CnAssociationEnd", resourceCulture);
            }
        }

        internal static string CnInsert {
            get {
                return ResourceManager.GetString("CnInsert", resourceCulture);
            }
        }

        /// <summary>
        /// The V getters hold the check, insert and update for a version row. Their wording must
        /// agree with the table they name.
        /// </summary>
        internal static string VVersionExist {
            get {
                return ResourceManager.GetString("VVersionExist", resourceCulture);
            }
        }

        internal static string VVersionInsert {
            get {
                return ResourceManager.GetString("VVersionInsert", resourceCulture);
            }
        }

        internal static string VVersionUpdate {
            get {
                return ResourceManager.GetString("VVersionUpdate", resourceCulture);
            }
        }

        internal static string VGraphicConfiguration {
            get {
                return ResourceManager.GetString("VGraphicConfiguration", resourceCulture);
            }
        }

        internal static string VReplace {
            get {
                return ResourceManager.GetString("VReplace", resourceCulture);
            }
        }

        /// <summary>
        /// Query, update and insert for a template version's form are read separately. The adapter
        /// chooses among them.
        /// </summary>
        internal static string TempVerFormQuery {
            get {
                return ResourceManager.GetString("TempVerFormQuery", resourceCulture);
            }
        }

        internal static string TempVerFormUpdate {
            get {
                return ResourceManager.GetString("TempVerFormUpdate", resourceCulture);
            }
        }

        internal static string TempVerFormInsert {
            get {
                return ResourceManager.GetString("TempVerFormInsert", resourceCulture);
            }
        }
    }
}
