namespace Qframework.Web.Mvc.Properties {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Qframework.Web.Mvc.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AccessProductNews {
            get {
                return ResourceManager.GetString("AccessProductNews", resourceCulture);
            }
        }
        
        public static string AccessTheManual {
            get {
                return ResourceManager.GetString("AccessTheManual", resourceCulture);
            }
        }
        
        public static string Action {
            get {
                return ResourceManager.GetString("Action", resourceCulture);
            }
        }
        
        public static string ActiveTasks {
            get {
                return ResourceManager.GetString("ActiveTasks", resourceCulture);
            }
        }
        
        public static string Actuate {
            get {
                return ResourceManager.GetString("Actuate", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddAttachments {
            get {
                return ResourceManager.GetString("AddAttachments", resourceCulture);
            }
        }
        
        public static string Allowed {
            get {
                return ResourceManager.GetString("Allowed", resourceCulture);
            }
        }
        
        public static string AnErrorOcurred {
            get {
                return ResourceManager.GetString("AnErrorOcurred", resourceCulture);
            }
        }
        
        public static string Assign {
            get {
                return ResourceManager.GetString("Assign", resourceCulture);
            }
        }
        
        public static string AtLeastOneEmptyValue {
            get {
                return ResourceManager.GetString("AtLeastOneEmptyValue", resourceCulture);
            }
        }
        
        public static string Attachments {
            get {
                return ResourceManager.GetString("Attachments", resourceCulture);
            }
        }
        
        public static string AuditItem {
            get {
                return ResourceManager.GetString("AuditItem", resourceCulture);
            }
        }
        
        public static string BadRequest {
            get {
                return ResourceManager.GetString("BadRequest", resourceCulture);
            }
        }
        
        public static string Boolean {
            get {
                return ResourceManager.GetString("Boolean", resourceCulture);
            }
        }
        
        public static string BotExecution {
            get {
                return ResourceManager.GetString("BotExecution", resourceCulture);
            }
        }
        
        public static string BotHasAddedACommentOnStep {
            get {
                return ResourceManager.GetString("BotHasAddedACommentOnStep", resourceCulture);
            }
        }
        
        public static string BtnAdd {
            get {
                return ResourceManager.GetString("BtnAdd", resourceCulture);
            }
        }
        
        public static string BtnDelete {
            get {
                return ResourceManager.GetString("BtnDelete", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string Comment {
            get {
                return ResourceManager.GetString("Comment", resourceCulture);
            }
        }
        
        public static string Comments {
            get {
                return ResourceManager.GetString("Comments", resourceCulture);
            }
        }
        
        public static string Complete {
            get {
                return ResourceManager.GetString("Complete", resourceCulture);
            }
        }
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteAllPermissions {
            get {
                return ResourceManager.GetString("ConfirmDeleteAllPermissions", resourceCulture);
            }
        }
        
        public static string Connected {
            get {
                return ResourceManager.GetString("Connected", resourceCulture);
            }
        }
        
        public static string Connecting {
            get {
                return ResourceManager.GetString("Connecting", resourceCulture);
            }
        }
        
        public static string CookiePolicy {
            get {
                return ResourceManager.GetString("CookiePolicy", resourceCulture);
            }
        }
        
        public static string CookiePolicyCookieDefinition {
            get {
                return ResourceManager.GetString("CookiePolicyCookieDefinition", resourceCulture);
            }
        }
        
        public static string CookiePolicyCookieDefinitionTitle {
            get {
                return ResourceManager.GetString("CookiePolicyCookieDefinitionTitle", resourceCulture);
            }
        }
        
        public static string CookiePolicyCookiesUsage {
            get {
                return ResourceManager.GetString("CookiePolicyCookiesUsage", resourceCulture);
            }
        }
        
        public static string CookiePolicyCookiesUsageTitle {
            get {
                return ResourceManager.GetString("CookiePolicyCookiesUsageTitle", resourceCulture);
            }
        }
        
        public static string CookiePolicyCookiesUsedTitle {
            get {
                return ResourceManager.GetString("CookiePolicyCookiesUsedTitle", resourceCulture);
            }
        }
        
        public static string CookiePolicyCookiesUsefulness {
            get {
                return ResourceManager.GetString("CookiePolicyCookiesUsefulness", resourceCulture);
            }
        }
        
        public static string CookiePolicyCookiesUsefulnessTitle {
            get {
                return ResourceManager.GetString("CookiePolicyCookiesUsefulnessTitle", resourceCulture);
            }
        }
        
        public static string CookiePolicyGenericContent {
            get {
                return ResourceManager.GetString("CookiePolicyGenericContent", resourceCulture);
            }
        }
        
        public static string CookiePolicyOk {
            get {
                return ResourceManager.GetString("CookiePolicyOk", resourceCulture);
            }
        }
        
        public static string CookiePolicyRequestMessage {
            get {
                return ResourceManager.GetString("CookiePolicyRequestMessage", resourceCulture);
            }
        }
        
        public static string CookiePolicySessionInfo {
            get {
                return ResourceManager.GetString("CookiePolicySessionInfo", resourceCulture);
            }
        }
        
        public static string CreateSubItem {
            get {
                return ResourceManager.GetString("CreateSubItem", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string DateTime {
            get {
                return ResourceManager.GetString("DateTime", resourceCulture);
            }
        }
        
        public static string DefaultGroupName {
            get {
                return ResourceManager.GetString("DefaultGroupName", resourceCulture);
            }
        }
        
        public static string DelegateTask {
            get {
                return ResourceManager.GetString("DelegateTask", resourceCulture);
            }
        }
        
        public static string DelegateTaskTo {
            get {
                return ResourceManager.GetString("DelegateTaskTo", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string DeleteItem {
            get {
                return ResourceManager.GetString("DeleteItem", resourceCulture);
            }
        }
        
        public static string Denied {
            get {
                return ResourceManager.GetString("Denied", resourceCulture);
            }
        }
        
        public static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        public static string Details {
            get {
                return ResourceManager.GetString("Details", resourceCulture);
            }
        }
        
        public static string Domain {
            get {
                return ResourceManager.GetString("Domain", resourceCulture);
            }
        }
        
        public static string Download {
            get {
                return ResourceManager.GetString("Download", resourceCulture);
            }
        }
        
        public static string DrillDown {
            get {
                return ResourceManager.GetString("DrillDown", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string EditItem {
            get {
                return ResourceManager.GetString("EditItem", resourceCulture);
            }
        }
        
        public static string Empty {
            get {
                return ResourceManager.GetString("Empty", resourceCulture);
            }
        }
        
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string ErrorGettingControl {
            get {
                return ResourceManager.GetString("ErrorGettingControl", resourceCulture);
            }
        }
        
        public static string ErrorMatch {
            get {
                return ResourceManager.GetString("ErrorMatch", resourceCulture);
            }
        }
        
        public static string ErrorMessage {
            get {
                return ResourceManager.GetString("ErrorMessage", resourceCulture);
            }
        }
        
        public static string ErrorMinLength {
            get {
                return ResourceManager.GetString("ErrorMinLength", resourceCulture);
            }
        }
        
        public static string ErrorNumber {
            get {
                return ResourceManager.GetString("ErrorNumber", resourceCulture);
            }
        }
        
        public static string ErrorPattern {
            get {
                return ResourceManager.GetString("ErrorPattern", resourceCulture);
            }
        }
        
        public static string ErrorRequired {
            get {
                return ResourceManager.GetString("ErrorRequired", resourceCulture);
            }
        }
        
        public static string ErrorSavingToolSecurityConfiguration {
            get {
                return ResourceManager.GetString("ErrorSavingToolSecurityConfiguration", resourceCulture);
            }
        }
        
        public static string ExcessiveRequestAttemptsDetected {
            get {
                return ResourceManager.GetString("ExcessiveRequestAttemptsDetected", resourceCulture);
            }
        }
        
        public static string ExpandCollapse {
            get {
                return ResourceManager.GetString("ExpandCollapse", resourceCulture);
            }
        }
        
        public static string FileAction {
            get {
                return ResourceManager.GetString("FileAction", resourceCulture);
            }
        }
        
        public static string FileMustHaveContent {
            get {
                return ResourceManager.GetString("FileMustHaveContent", resourceCulture);
            }
        }
        
        public static string Finalize {
            get {
                return ResourceManager.GetString("Finalize", resourceCulture);
            }
        }
        
        public static string FlowEdition {
            get {
                return ResourceManager.GetString("FlowEdition", resourceCulture);
            }
        }
        
        public static string FlowForm {
            get {
                return ResourceManager.GetString("FlowForm", resourceCulture);
            }
        }
        
        public static string FlowStatusTitle {
            get {
                return ResourceManager.GetString("FlowStatusTitle", resourceCulture);
            }
        }
        
        public static string Forbidden {
            get {
                return ResourceManager.GetString("Forbidden", resourceCulture);
            }
        }
        
        public static string GoToMyTask {
            get {
                return ResourceManager.GetString("GoToMyTask", resourceCulture);
            }
        }
        
        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        public static string GroupBy {
            get {
                return ResourceManager.GetString("GroupBy", resourceCulture);
            }
        }
        
        public static string GuestAddressee {
            get {
                return ResourceManager.GetString("GuestAddressee", resourceCulture);
            }
        }
        
        public static string HasAddedAComment {
            get {
                return ResourceManager.GetString("HasAddedAComment", resourceCulture);
            }
        }
        
        public static string HtmlFrame {
            get {
                return ResourceManager.GetString("HtmlFrame", resourceCulture);
            }
        }
        
        public static string HtmlLink {
            get {
                return ResourceManager.GetString("HtmlLink", resourceCulture);
            }
        }
        
        public static string HttpRequestValidationExceptionMessage {
            get {
                return ResourceManager.GetString("HttpRequestValidationExceptionMessage", resourceCulture);
            }
        }
        
        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        public static string Inheritable {
            get {
                return ResourceManager.GetString("Inheritable", resourceCulture);
            }
        }
        
        public static string InheritedFrom {
            get {
                return ResourceManager.GetString("InheritedFrom", resourceCulture);
            }
        }
        
        public static string InvalidConfiguration {
            get {
                return ResourceManager.GetString("InvalidConfiguration", resourceCulture);
            }
        }
        
        public static string Item {
            get {
                return ResourceManager.GetString("Item", resourceCulture);
            }
        }
        
        public static string ItsValueWasNotUpdated {
            get {
                return ResourceManager.GetString("ItsValueWasNotUpdated", resourceCulture);
            }
        }
        
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        public static string Leave {
            get {
                return ResourceManager.GetString("Leave", resourceCulture);
            }
        }
        
        public static string LicenseUsageExceeded {
            get {
                return ResourceManager.GetString("LicenseUsageExceeded", resourceCulture);
            }
        }
        
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        public static string Location {
            get {
                return ResourceManager.GetString("Location", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string LosePendingChanges {
            get {
                return ResourceManager.GetString("LosePendingChanges", resourceCulture);
            }
        }
        
        public static string ManageCharts {
            get {
                return ResourceManager.GetString("ManageCharts", resourceCulture);
            }
        }
        
        public static string ManageCustomDashboards {
            get {
                return ResourceManager.GetString("ManageCustomDashboards", resourceCulture);
            }
        }
        
        public static string ManageFlows {
            get {
                return ResourceManager.GetString("ManageFlows", resourceCulture);
            }
        }
        
        public static string ManageKpis {
            get {
                return ResourceManager.GetString("ManageKpis", resourceCulture);
            }
        }
        
        public static string ManageLinks {
            get {
                return ResourceManager.GetString("ManageLinks", resourceCulture);
            }
        }
        
        public static string ManageSecurity {
            get {
                return ResourceManager.GetString("ManageSecurity", resourceCulture);
            }
        }
        
        public static string ManageToolSettings {
            get {
                return ResourceManager.GetString("ManageToolSettings", resourceCulture);
            }
        }
        
        public static string ManageViews {
            get {
                return ResourceManager.GetString("ManageViews", resourceCulture);
            }
        }
        
        public static string ManageWebParts {
            get {
                return ResourceManager.GetString("ManageWebParts", resourceCulture);
            }
        }
        
        public static string Maximize {
            get {
                return ResourceManager.GetString("Maximize", resourceCulture);
            }
        }
        
        public static string Minimize {
            get {
                return ResourceManager.GetString("Minimize", resourceCulture);
            }
        }
        
        public static string MustLoginAgain {
            get {
                return ResourceManager.GetString("MustLoginAgain", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NetBiosName {
            get {
                return ResourceManager.GetString("NetBiosName", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string NoCommentsAdded {
            get {
                return ResourceManager.GetString("NoCommentsAdded", resourceCulture);
            }
        }
        
        public static string NoOptionsAvailable {
            get {
                return ResourceManager.GetString("NoOptionsAvailable", resourceCulture);
            }
        }
        
        public static string NotAuthorizedToPerformThisAction {
            get {
                return ResourceManager.GetString("NotAuthorizedToPerformThisAction", resourceCulture);
            }
        }
        
        public static string NotConnected {
            get {
                return ResourceManager.GetString("NotConnected", resourceCulture);
            }
        }
        
        public static string NotEnoughRoomToShowPanel {
            get {
                return ResourceManager.GetString("NotEnoughRoomToShowPanel", resourceCulture);
            }
        }
        
        public static string NotFound {
            get {
                return ResourceManager.GetString("NotFound", resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString("Number", resourceCulture);
            }
        }
        
        public static string NumberDigits {
            get {
                return ResourceManager.GetString("NumberDigits", resourceCulture);
            }
        }
        
        public static string OnlyRemovedNonInheritedPermissions {
            get {
                return ResourceManager.GetString("OnlyRemovedNonInheritedPermissions", resourceCulture);
            }
        }
        
        public static string OrganizationNode {
            get {
                return ResourceManager.GetString("OrganizationNode", resourceCulture);
            }
        }
        
        public static string PanelMaximumSizeWarning {
            get {
                return ResourceManager.GetString("PanelMaximumSizeWarning", resourceCulture);
            }
        }
        
        public static string PanelMinimumSizeWarning {
            get {
                return ResourceManager.GetString("PanelMinimumSizeWarning", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        public static string PermissionSettings {
            get {
                return ResourceManager.GetString("PermissionSettings", resourceCulture);
            }
        }
        
        public static string PermissionsForRolesOrOrganizationMembers {
            get {
                return ResourceManager.GetString("PermissionsForRolesOrOrganizationMembers", resourceCulture);
            }
        }
        
        public static string ProductNews {
            get {
                return ResourceManager.GetString("ProductNews", resourceCulture);
            }
        }
        
        public static string PropertyRequired {
            get {
                return ResourceManager.GetString("PropertyRequired", resourceCulture);
            }
        }
        
        public static string FennorixBPMWebIcon {
            get {
                return ResourceManager.GetString("FennorixBPMWebIcon", resourceCulture);
            }
        }
        
        public static string FennorixBPMWebName {
            get {
                return ResourceManager.GetString("FennorixBPMWebName", resourceCulture);
            }
        }
        
        public static string FennorixForum {
            get {
                return ResourceManager.GetString("FennorixForum", resourceCulture);
            }
        }
        
        public static string FennorixForumUrl {
            get {
                return ResourceManager.GetString("FennorixForumUrl", resourceCulture);
            }
        }
        
        public static string FennorixGARVAVIKIcon {
            get {
                return ResourceManager.GetString("FennorixGARVAVIKIcon", resourceCulture);
            }
        }
        
        public static string FennorixGARVAVIKName {
            get {
                return ResourceManager.GetString("FennorixGARVAVIKName", resourceCulture);
            }
        }
        
        public static string FennorixSAMWebIcon {
            get {
                return ResourceManager.GetString("FennorixSAMWebIcon", resourceCulture);
            }
        }
        
        public static string FennorixSAMWebName {
            get {
                return ResourceManager.GetString("FennorixSAMWebName", resourceCulture);
            }
        }
        
        public static string FennorixWebSiteIcon {
            get {
                return ResourceManager.GetString("FennorixWebSiteIcon", resourceCulture);
            }
        }
        
        public static string FennorixWebSiteName {
            get {
                return ResourceManager.GetString("FennorixWebSiteName", resourceCulture);
            }
        }
        
        public static string QuickResponse {
            get {
                return ResourceManager.GetString("QuickResponse", resourceCulture);
            }
        }
        
        public static string ReadOnly {
            get {
                return ResourceManager.GetString("ReadOnly", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string Remove {
            get {
                return ResourceManager.GetString("Remove", resourceCulture);
            }
        }
        
        public static string Rename {
            get {
                return ResourceManager.GetString("Rename", resourceCulture);
            }
        }
        
        public static string ResendMail {
            get {
                return ResourceManager.GetString("ResendMail", resourceCulture);
            }
        }
        
        public static string Resize {
            get {
                return ResourceManager.GetString("Resize", resourceCulture);
            }
        }
        
        public static string Respond {
            get {
                return ResourceManager.GetString("Respond", resourceCulture);
            }
        }
        
        public static string RespondTask {
            get {
                return ResourceManager.GetString("RespondTask", resourceCulture);
            }
        }
        
        public static string Restore {
            get {
                return ResourceManager.GetString("Restore", resourceCulture);
            }
        }
        
        public static string Resume {
            get {
                return ResourceManager.GetString("Resume", resourceCulture);
            }
        }
        
        public static string Role {
            get {
                return ResourceManager.GetString("Role", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveAndAdd {
            get {
                return ResourceManager.GetString("SaveAndAdd", resourceCulture);
            }
        }
        
        public static string SavingToolSecurityConfiguration {
            get {
                return ResourceManager.GetString("SavingToolSecurityConfiguration", resourceCulture);
            }
        }
        
        public static string Search {
            get {
                return ResourceManager.GetString("Search", resourceCulture);
            }
        }
        
        public static string SecondaryPanelCannotBeSettedWithoutPrimaryPanel {
            get {
                return ResourceManager.GetString("SecondaryPanelCannotBeSettedWithoutPrimaryPanel", resourceCulture);
            }
        }
        
        public static string Select {
            get {
                return ResourceManager.GetString("Select", resourceCulture);
            }
        }
        
        public static string SendAlert {
            get {
                return ResourceManager.GetString("SendAlert", resourceCulture);
            }
        }
        
        public static string SendReminder {
            get {
                return ResourceManager.GetString("SendReminder", resourceCulture);
            }
        }
        
        public static string ServiceUnavailable {
            get {
                return ResourceManager.GetString("ServiceUnavailable", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string Sign {
            get {
                return ResourceManager.GetString("Sign", resourceCulture);
            }
        }
        
        public static string SignOut {
            get {
                return ResourceManager.GetString("SignOut", resourceCulture);
            }
        }
        
        public static string SomeInputsAreNotValid {
            get {
                return ResourceManager.GetString("SomeInputsAreNotValid", resourceCulture);
            }
        }
        
        public static string StartFlow {
            get {
                return ResourceManager.GetString("StartFlow", resourceCulture);
            }
        }
        
        public static string StartTyping {
            get {
                return ResourceManager.GetString("StartTyping", resourceCulture);
            }
        }
        
        public static string State {
            get {
                return ResourceManager.GetString("State", resourceCulture);
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        public static string Take {
            get {
                return ResourceManager.GetString("Take", resourceCulture);
            }
        }
        
        public static string TaskToStatusTitle {
            get {
                return ResourceManager.GetString("TaskToStatusTitle", resourceCulture);
            }
        }
        
        public static string TechnicalErrorMessage {
            get {
                return ResourceManager.GetString("TechnicalErrorMessage", resourceCulture);
            }
        }
        
        public static string TemplateRoles {
            get {
                return ResourceManager.GetString("TemplateRoles", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TheColumnMustBeUnique {
            get {
                return ResourceManager.GetString("TheColumnMustBeUnique", resourceCulture);
            }
        }
        
        public static string TheGivenKeyAlreadyExists {
            get {
                return ResourceManager.GetString("TheGivenKeyAlreadyExists", resourceCulture);
            }
        }
        
        public static string ThePageYouAreTryingToAccessDoesNotExist {
            get {
                return ResourceManager.GetString("ThePageYouAreTryingToAccessDoesNotExist", resourceCulture);
            }
        }
        
        public static string TheResponseWas {
            get {
                return ResourceManager.GetString("TheResponseWas", resourceCulture);
            }
        }
        
        public static string TheValueForPropertyIsInvalid {
            get {
                return ResourceManager.GetString("TheValueForPropertyIsInvalid", resourceCulture);
            }
        }
        
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        public static string ToolSecurityConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString("ToolSecurityConfigurationSavedSuccessfully", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string Unauthorized {
            get {
                return ResourceManager.GetString("Unauthorized", resourceCulture);
            }
        }
        
        public static string UnknownErrorMessage {
            get {
                return ResourceManager.GetString("UnknownErrorMessage", resourceCulture);
            }
        }
        
        public static string UnknownErrorOcurred {
            get {
                return ResourceManager.GetString("UnknownErrorOcurred", resourceCulture);
            }
        }
        
        public static string Url {
            get {
                return ResourceManager.GetString("Url", resourceCulture);
            }
        }
        
        public static string User {
            get {
                return ResourceManager.GetString("User", resourceCulture);
            }
        }
        
        public static string UserHasAddedAComment {
            get {
                return ResourceManager.GetString("UserHasAddedAComment", resourceCulture);
            }
        }
        
        public static string UserHasEditedTheFlow {
            get {
                return ResourceManager.GetString("UserHasEditedTheFlow", resourceCulture);
            }
        }
        
        public static string UserHasRespondedTheTask {
            get {
                return ResourceManager.GetString("UserHasRespondedTheTask", resourceCulture);
            }
        }
        
        public static string UserHasRespondedTheTaskWithResponse {
            get {
                return ResourceManager.GetString("UserHasRespondedTheTaskWithResponse", resourceCulture);
            }
        }
        
        public static string UserHasStartedTheFlow {
            get {
                return ResourceManager.GetString("UserHasStartedTheFlow", resourceCulture);
            }
        }
        
        public static string UserName {
            get {
                return ResourceManager.GetString("UserName", resourceCulture);
            }
        }
        
        public static string Value {
            get {
                return ResourceManager.GetString("Value", resourceCulture);
            }
        }
        
        public static string ValueCannotBeEmpty {
            get {
                return ResourceManager.GetString("ValueCannotBeEmpty", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string ViewFlow {
            get {
                return ResourceManager.GetString("ViewFlow", resourceCulture);
            }
        }
        
        public static string ViewItem {
            get {
                return ResourceManager.GetString("ViewItem", resourceCulture);
            }
        }
        
        public static string ViewStats {
            get {
                return ResourceManager.GetString("ViewStats", resourceCulture);
            }
        }
        
        public static string Visualize {
            get {
                return ResourceManager.GetString("Visualize", resourceCulture);
            }
        }
        
        public static string WelcomeTo {
            get {
                return ResourceManager.GetString("WelcomeTo", resourceCulture);
            }
        }
        
        public static string WorkQueue {
            get {
                return ResourceManager.GetString("WorkQueue", resourceCulture);
            }
        }
        
        public static string X {
            get {
                return ResourceManager.GetString("X", resourceCulture);
            }
        }
        
        public static string Xml {
            get {
                return ResourceManager.GetString("Xml", resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString("Yes", resourceCulture);
            }
        }
        
        public static string YouCannotAccessHere {
            get {
                return ResourceManager.GetString("YouCannotAccessHere", resourceCulture);
            }
        }
        
        public static string YourBrowserSentARequestThatThisServerCouldNotUnderstand {
            get {
                return ResourceManager.GetString("YourBrowserSentARequestThatThisServerCouldNotUnderstand", resourceCulture);
            }
        }
    }
}
