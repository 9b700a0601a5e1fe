namespace Fennorix.SAM.Mvc.Site.Properties {
    using System;
    
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fennorix.SAM.Mvc.Site.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ActionInProgress {
            get {
                return ResourceManager.GetString("ActionInProgress", resourceCulture);
            }
        }
        
        public static string ActionLink {
            get {
                return ResourceManager.GetString("ActionLink", resourceCulture);
            }
        }
        
        public static string ActionLinkDescription {
            get {
                return ResourceManager.GetString("ActionLinkDescription", resourceCulture);
            }
        }
        
        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        public static string AddCustomProperty {
            get {
                return ResourceManager.GetString("AddCustomProperty", resourceCulture);
            }
        }
        
        public static string AddingLicense {
            get {
                return ResourceManager.GetString("AddingLicense", resourceCulture);
            }
        }
        
        public static string AddLicense {
            get {
                return ResourceManager.GetString("AddLicense", resourceCulture);
            }
        }
        
        public static string AddLicenseToTenant {
            get {
                return ResourceManager.GetString("AddLicenseToTenant", resourceCulture);
            }
        }
        
        public static string Administrator {
            get {
                return ResourceManager.GetString("Administrator", resourceCulture);
            }
        }
        
        public static string ApplicationId {
            get {
                return ResourceManager.GetString("ApplicationId", resourceCulture);
            }
        }
        
        public static string AttachmentStorageType {
            get {
                return ResourceManager.GetString("AttachmentStorageType", resourceCulture);
            }
        }
        
        public static string AttachmentStorageTypeDescription {
            get {
                return ResourceManager.GetString("AttachmentStorageTypeDescription", resourceCulture);
            }
        }
        
        public static string Audits {
            get {
                return ResourceManager.GetString("Audits", resourceCulture);
            }
        }
        
        public static string AuthenticationDomain {
            get {
                return ResourceManager.GetString("AuthenticationDomain", resourceCulture);
            }
        }
        
        public static string AvailableUserLicenses {
            get {
                return ResourceManager.GetString("AvailableUserLicenses", resourceCulture);
            }
        }
        
        public static string AzureBlobStorage {
            get {
                return ResourceManager.GetString("AzureBlobStorage", resourceCulture);
            }
        }
        
        public static string BPA {
            get {
                return ResourceManager.GetString("BPA", resourceCulture);
            }
        }
        
        public static string BPM {
            get {
                return ResourceManager.GetString("BPM", resourceCulture);
            }
        }
        
        public static string BPMWeb {
            get {
                return ResourceManager.GetString("BPMWeb", resourceCulture);
            }
        }
        
        public static string CacheType {
            get {
                return ResourceManager.GetString("CacheType", resourceCulture);
            }
        }
        
        public static string CacheTypeDescription {
            get {
                return ResourceManager.GetString("CacheTypeDescription", resourceCulture);
            }
        }
        
        public static string Client {
            get {
                return ResourceManager.GetString("Client", resourceCulture);
            }
        }
        
        public static string ClientRegistrationApiUrl {
            get {
                return ResourceManager.GetString("ClientRegistrationApiUrl", resourceCulture);
            }
        }
        
        public static string ClientRegistrationApiUrlDescription {
            get {
                return ResourceManager.GetString("ClientRegistrationApiUrlDescription", resourceCulture);
            }
        }
        
        public static string CloudStandard {
            get {
                return ResourceManager.GetString("CloudStandard", resourceCulture);
            }
        }
        
        public static string Configuration {
            get {
                return ResourceManager.GetString("Configuration", resourceCulture);
            }
        }
        
        public static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }
        
        public static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        public static string Queue {
            get {
                return ResourceManager.GetString("Queue", resourceCulture);
            }
        }
        
        public static string CodeExecutionTimeout {
            get {
                return ResourceManager.GetString("CodeExecutionTimeout", resourceCulture);
            }
        }
        
        public static string CodeExecutionTimeoutDescription {
            get {
                return ResourceManager.GetString("CodeExecutionTimeoutDescription", resourceCulture);
            }
        }
        
        public static string CompileCodeInDebug {
            get {
                return ResourceManager.GetString("CompileCodeInDebug", resourceCulture);
            }
        }
        
        public static string CompileCodeInDebugDescription {
            get {
                return ResourceManager.GetString("CompileCodeInDebugDescription", resourceCulture);
            }
        }
        
        public static string Configure {
            get {
                return ResourceManager.GetString("Configure", resourceCulture);
            }
        }
        
        public static string ConfiguringNotificationSender {
            get {
                return ResourceManager.GetString("ConfiguringNotificationSender", resourceCulture);
            }
        }
        
        public static string ConfirmActionSelectedElements {
            get {
                return ResourceManager.GetString("ConfirmActionSelectedElements", resourceCulture);
            }
        }
        
        public static string ConfirmActionToOnlySelectedElement {
            get {
                return ResourceManager.GetString("ConfirmActionToOnlySelectedElement", resourceCulture);
            }
        }
        
        public static string ConfirmDeleteTenant {
            get {
                return ResourceManager.GetString("ConfirmDeleteTenant", resourceCulture);
            }
        }
        
        public static string ConfirmDisableTenant {
            get {
                return ResourceManager.GetString("ConfirmDisableTenant", resourceCulture);
            }
        }
        
        public static string ConnectionString {
            get {
                return ResourceManager.GetString("ConnectionString", resourceCulture);
            }
        }
        
        public static string Corporate {
            get {
                return ResourceManager.GetString("Corporate", resourceCulture);
            }
        }
        
        public static string CorporateStandard {
            get {
                return ResourceManager.GetString("CorporateStandard", resourceCulture);
            }
        }
        
        public static string Count {
            get {
                return ResourceManager.GetString("Count", resourceCulture);
            }
        }
        
        public static string CreateTenant {
            get {
                return ResourceManager.GetString("CreateTenant", resourceCulture);
            }
        }
        
        public static string CreatingExtendedProperty {
            get {
                return ResourceManager.GetString("CreatingExtendedProperty", resourceCulture);
            }
        }
        
        public static string CreatingNotificationSender {
            get {
                return ResourceManager.GetString("CreatingNotificationSender", resourceCulture);
            }
        }
        
        public static string CreatingTenant {
            get {
                return ResourceManager.GetString("CreatingTenant", resourceCulture);
            }
        }
        
        public static string CreationDate {
            get {
                return ResourceManager.GetString("CreationDate", resourceCulture);
            }
        }
        
        public static string CurrentEnabledUsers {
            get {
                return ResourceManager.GetString("CurrentEnabledUsers", resourceCulture);
            }
        }
        
        public static string CurrentMonth {
            get {
                return ResourceManager.GetString("CurrentMonth", resourceCulture);
            }
        }
        
        public static string CustomValue {
            get {
                return ResourceManager.GetString("CustomValue", resourceCulture);
            }
        }
        
        public static string Database {
            get {
                return ResourceManager.GetString("Database", resourceCulture);
            }
        }
        
        public static string Days {
            get {
                return ResourceManager.GetString("Days", resourceCulture);
            }
        }
        
        public static string DefaultDatabase {
            get {
                return ResourceManager.GetString("DefaultDatabase", resourceCulture);
            }
        }
        
        public static string DefaultDomainNetbiosName {
            get {
                return ResourceManager.GetString("DefaultDomainNetbiosName", resourceCulture);
            }
        }
        
        public static string DefaultDomainNetbiosNameDescription {
            get {
                return ResourceManager.GetString("DefaultDomainNetbiosNameDescription", resourceCulture);
            }
        }
        
        public static string DefaultTenant {
            get {
                return ResourceManager.GetString("DefaultTenant", resourceCulture);
            }
        }
        
        public static string DefaultTenantCannotBeDisabled {
            get {
                return ResourceManager.GetString("DefaultTenantCannotBeDisabled", resourceCulture);
            }
        }
        
        public static string DefaultValue {
            get {
                return ResourceManager.GetString("DefaultValue", resourceCulture);
            }
        }
        
        public static string DefaultWorkspaceRestricted {
            get {
                return ResourceManager.GetString("DefaultWorkspaceRestricted", resourceCulture);
            }
        }
        
        public static string DeleteExtendedProperties {
            get {
                return ResourceManager.GetString("DeleteExtendedProperties", resourceCulture);
            }
        }
        
        public static string DeletingTenant {
            get {
                return ResourceManager.GetString("DeletingTenant", resourceCulture);
            }
        }
        
        public static string DesktopSiteUrl {
            get {
                return ResourceManager.GetString("DesktopSiteUrl", resourceCulture);
            }
        }
        
        public static string DirectorySynchronization {
            get {
                return ResourceManager.GetString("DirectorySynchronization", resourceCulture);
            }
        }
        
        public static string Disable {
            get {
                return ResourceManager.GetString("Disable", resourceCulture);
            }
        }
        
        public static string DoesNotApplyToTheOrganization {
            get {
                return ResourceManager.GetString("DoesNotApplyToTheOrganization", resourceCulture);
            }
        }
        
        public static string DoesNotApplyToTheProduct {
            get {
                return ResourceManager.GetString("DoesNotApplyToTheProduct", resourceCulture);
            }
        }
        
        public static string DomainName {
            get {
                return ResourceManager.GetString("DomainName", resourceCulture);
            }
        }
        
        public static string DueDate {
            get {
                return ResourceManager.GetString("DueDate", resourceCulture);
            }
        }
        
        public static string ElementsDeletedError {
            get {
                return ResourceManager.GetString("ElementsDeletedError", resourceCulture);
            }
        }
        
        public static string ElementsDeletedSuccessfully {
            get {
                return ResourceManager.GetString("ElementsDeletedSuccessfully", resourceCulture);
            }
        }
        
        public static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        public static string EnableAIAssistant {
            get {
                return ResourceManager.GetString("EnableAIAssistant", resourceCulture);
            }
        }
        
        public static string EnableAIAssistantDescription {
            get {
                return ResourceManager.GetString("EnableAIAssistantDescription", resourceCulture);
            }
        }
        
        public static string EnableCrossSiteRedirection {
            get {
                return ResourceManager.GetString("EnableCrossSiteRedirection", resourceCulture);
            }
        }
        
        public static string EnabledUsersPerMonth {
            get {
                return ResourceManager.GetString("EnabledUsersPerMonth", resourceCulture);
            }
        }
        
        public static string EnableSSL {
            get {
                return ResourceManager.GetString("EnableSSL", resourceCulture);
            }
        }
        
        public static string EncryptAttachments {
            get {
                return ResourceManager.GetString("EncryptAttachments", resourceCulture);
            }
        }
        
        public static string EncryptAttachmentsDescription {
            get {
                return ResourceManager.GetString("EncryptAttachmentsDescription", resourceCulture);
            }
        }
        
        public static string Encrypted {
            get {
                return ResourceManager.GetString("Encrypted", resourceCulture);
            }
        }
        
        public static string EnforceIntegratedLogon {
            get {
                return ResourceManager.GetString("EnforceIntegratedLogon", resourceCulture);
            }
        }
        
        public static string EnforceIntegratedLogonDescription {
            get {
                return ResourceManager.GetString("EnforceIntegratedLogonDescription", resourceCulture);
            }
        }
        
        public static string Engine {
            get {
                return ResourceManager.GetString("Engine", resourceCulture);
            }
        }
        
        public static string EngineNewsDBPeekPeriod {
            get {
                return ResourceManager.GetString("EngineNewsDBPeekPeriod", resourceCulture);
            }
        }
        
        public static string EngineNewsDBPeekPeriodDescription {
            get {
                return ResourceManager.GetString("EngineNewsDBPeekPeriodDescription", resourceCulture);
            }
        }
        
        public static string English {
            get {
                return ResourceManager.GetString("English", resourceCulture);
            }
        }
        
        public static string Enterprise {
            get {
                return ResourceManager.GetString("Enterprise", resourceCulture);
            }
        }
        
        public static string ErrorAddingLicense {
            get {
                return ResourceManager.GetString("ErrorAddingLicense", resourceCulture);
            }
        }
        
        public static string ErrorConfiguringNotificationSender {
            get {
                return ResourceManager.GetString("ErrorConfiguringNotificationSender", resourceCulture);
            }
        }
        
        public static string ErrorCreatingExtendedProperty {
            get {
                return ResourceManager.GetString("ErrorCreatingExtendedProperty", resourceCulture);
            }
        }
        
        public static string ErrorCreatingNotificationSender {
            get {
                return ResourceManager.GetString("ErrorCreatingNotificationSender", resourceCulture);
            }
        }
        
        public static string ErrorCreatingTenant {
            get {
                return ResourceManager.GetString("ErrorCreatingTenant", resourceCulture);
            }
        }
        
        public static string ErrorDeletingNotificationSenders {
            get {
                return ResourceManager.GetString("ErrorDeletingNotificationSenders", resourceCulture);
            }
        }
        
        public static string ErrorDeletingTenant {
            get {
                return ResourceManager.GetString("ErrorDeletingTenant", resourceCulture);
            }
        }
        
        public static string ErrorUpdatingExtendedProperty {
            get {
                return ResourceManager.GetString("ErrorUpdatingExtendedProperty", resourceCulture);
            }
        }
        
        public static string ErrorUpdatingNotificationSender {
            get {
                return ResourceManager.GetString("ErrorUpdatingNotificationSender", resourceCulture);
            }
        }
        
        public static string ErrorUpdatingSystemParameter {
            get {
                return ResourceManager.GetString("ErrorUpdatingSystemParameter", resourceCulture);
            }
        }
        
        public static string ErrorUpdatingTenant {
            get {
                return ResourceManager.GetString("ErrorUpdatingTenant", resourceCulture);
            }
        }
        
        public static string ExchangeUser {
            get {
                return ResourceManager.GetString("ExchangeUser", resourceCulture);
            }
        }
        
        public static string ExchangeVersion {
            get {
                return ResourceManager.GetString("ExchangeVersion", resourceCulture);
            }
        }
        
        public static string ExchangeWS {
            get {
                return ResourceManager.GetString("ExchangeWS", resourceCulture);
            }
        }
        
        public static string ExtendedMAPI {
            get {
                return ResourceManager.GetString("ExtendedMAPI", resourceCulture);
            }
        }
        
        public static string ExtendedPropertiesHistory {
            get {
                return ResourceManager.GetString("ExtendedPropertiesHistory", resourceCulture);
            }
        }
        
        public static string ExtendedPropertyCreatedSuccessfully {
            get {
                return ResourceManager.GetString("ExtendedPropertyCreatedSuccessfully", resourceCulture);
            }
        }
        
        public static string ExtendedPropertyUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("ExtendedPropertyUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string ExternalDatabase {
            get {
                return ResourceManager.GetString("ExternalDatabase", resourceCulture);
            }
        }
        
        public static string ExternalDB {
            get {
                return ResourceManager.GetString("ExternalDB", resourceCulture);
            }
        }
        
        public static string ExternalDBConnection {
            get {
                return ResourceManager.GetString("ExternalDBConnection", resourceCulture);
            }
        }
        
        public static string FcmPushNotifications {
            get {
                return ResourceManager.GetString("FcmPushNotifications", resourceCulture);
            }
        }
        
        public static string File {
            get {
                return ResourceManager.GetString("File", resourceCulture);
            }
        }
        
        public static string FileFormat {
            get {
                return ResourceManager.GetString("FileFormat", resourceCulture);
            }
        }
        
        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }
        
        public static string FilterByTenant {
            get {
                return ResourceManager.GetString("FilterByTenant", resourceCulture);
            }
        }
        
        public static string FilterMultivalued {
            get {
                return ResourceManager.GetString("FilterMultivalued", resourceCulture);
            }
        }
        
        public static string FilterMultivaluedDescription {
            get {
                return ResourceManager.GetString("FilterMultivaluedDescription", resourceCulture);
            }
        }
        
        public static string Filters {
            get {
                return ResourceManager.GetString("Filters", resourceCulture);
            }
        }
        
        public static string FlowDetailsLink {
            get {
                return ResourceManager.GetString("FlowDetailsLink", resourceCulture);
            }
        }
        
        public static string FlowDetailsLinkDescription {
            get {
                return ResourceManager.GetString("FlowDetailsLinkDescription", resourceCulture);
            }
        }
        
        public static string FlowEditFormLink {
            get {
                return ResourceManager.GetString("FlowEditFormLink", resourceCulture);
            }
        }
        
        public static string FlowEditFormLinkDescription {
            get {
                return ResourceManager.GetString("FlowEditFormLinkDescription", resourceCulture);
            }
        }
        
        public static string GB {
            get {
                return ResourceManager.GetString("GB", resourceCulture);
            }
        }
        
        public static string GroupByDay {
            get {
                return ResourceManager.GetString("GroupByDay", resourceCulture);
            }
        }
        
        public static string GroupByMonth {
            get {
                return ResourceManager.GetString("GroupByMonth", resourceCulture);
            }
        }
        
        public static string GroupExtendedProperties {
            get {
                return ResourceManager.GetString("GroupExtendedProperties", resourceCulture);
            }
        }
        
        public static string GroupExtendedProperty {
            get {
                return ResourceManager.GetString("GroupExtendedProperty", resourceCulture);
            }
        }
        
        public static string Groupings {
            get {
                return ResourceManager.GetString("Groupings", resourceCulture);
            }
        }
        
        public static string GuestResponseLink {
            get {
                return ResourceManager.GetString("GuestResponseLink", resourceCulture);
            }
        }
        
        public static string GuestResponseLinkDescription {
            get {
                return ResourceManager.GetString("GuestResponseLinkDescription", resourceCulture);
            }
        }
        
        public static string HasExpired {
            get {
                return ResourceManager.GetString("HasExpired", resourceCulture);
            }
        }
        
        public static string HistoryOf {
            get {
                return ResourceManager.GetString("HistoryOf", resourceCulture);
            }
        }
        
        public static string Home {
            get {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }
        
        public static string Host {
            get {
                return ResourceManager.GetString("Host", resourceCulture);
            }
        }
        
        public static string HowToUseFennorixAdmin {
            get {
                return ResourceManager.GetString("HowToUseFennorixAdmin", resourceCulture);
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
        
        public static string HtmlLinkTemplate {
            get {
                return ResourceManager.GetString("HtmlLinkTemplate", resourceCulture);
            }
        }
        
        public static string HtmlLinkTemplateDescription {
            get {
                return ResourceManager.GetString("HtmlLinkTemplateDescription", resourceCulture);
            }
        }
        
        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        public static string IdentifyTenantsByBasePathUrl {
            get {
                return ResourceManager.GetString("IdentifyTenantsByBasePathUrl", resourceCulture);
            }
        }
        
        public static string IdentifyTenantsByBasePathUrlDescription {
            get {
                return ResourceManager.GetString("IdentifyTenantsByBasePathUrlDescription", resourceCulture);
            }
        }
        
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        public static string InvalidEmailAddress {
            get {
                return ResourceManager.GetString("InvalidEmailAddress", resourceCulture);
            }
        }
        
        public static string InvalidFile {
            get {
                return ResourceManager.GetString("InvalidFile", resourceCulture);
            }
        }
        
        public static string InvalidFormat {
            get {
                return ResourceManager.GetString("InvalidFormat", resourceCulture);
            }
        }
        
        public static string IsCheckInCommentRequired {
            get {
                return ResourceManager.GetString("IsCheckInCommentRequired", resourceCulture);
            }
        }
        
        public static string IsCheckInCommentRequiredDescription {
            get {
                return ResourceManager.GetString("IsCheckInCommentRequiredDescription", resourceCulture);
            }
        }
        
        public static string IsCorrupt {
            get {
                return ResourceManager.GetString("IsCorrupt", resourceCulture);
            }
        }
        
        public static string IsGoogleAndMicrosoftRememberSessionEnabled {
            get {
                return ResourceManager.GetString("IsGoogleAndMicrosoftRememberSessionEnabled", resourceCulture);
            }
        }
        
        public static string IsGoogleAndMicrosoftRememberSessionEnabledDescription {
            get {
                return ResourceManager.GetString("IsGoogleAndMicrosoftRememberSessionEnabledDescription", resourceCulture);
            }
        }
        
        public static string IsGoogleSignInEnabled {
            get {
                return ResourceManager.GetString("IsGoogleSignInEnabled", resourceCulture);
            }
        }
        
        public static string IsGoogleSignInEnabledDescription {
            get {
                return ResourceManager.GetString("IsGoogleSignInEnabledDescription", resourceCulture);
            }
        }
        
        public static string IsMicrosoftSignInEnabled {
            get {
                return ResourceManager.GetString("IsMicrosoftSignInEnabled", resourceCulture);
            }
        }
        
        public static string IsMicrosoftSignInEnabledDescription {
            get {
                return ResourceManager.GetString("IsMicrosoftSignInEnabledDescription", resourceCulture);
            }
        }
        
        public static string IsValid {
            get {
                return ResourceManager.GetString("IsValid", resourceCulture);
            }
        }
        
        public static string IsValidEntriesCount {
            get {
                return ResourceManager.GetString("IsValidEntriesCount", resourceCulture);
            }
        }
        
        public static string ItemList {
            get {
                return ResourceManager.GetString("ItemList", resourceCulture);
            }
        }
        
        public static string ItemsListShouldContainAtLeastOneElement {
            get {
                return ResourceManager.GetString("ItemsListShouldContainAtLeastOneElement", resourceCulture);
            }
        }
        
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        public static string License {
            get {
                return ResourceManager.GetString("License", resourceCulture);
            }
        }
        
        public static string LicenseAddedSuccessfully {
            get {
                return ResourceManager.GetString("LicenseAddedSuccessfully", resourceCulture);
            }
        }
        
        public static string LicenseCacheExpiration {
            get {
                return ResourceManager.GetString("LicenseCacheExpiration", resourceCulture);
            }
        }
        
        public static string LicenseCacheExpirationDescription {
            get {
                return ResourceManager.GetString("LicenseCacheExpirationDescription", resourceCulture);
            }
        }
        
        public static string LicenseExpirationAlertThreshold {
            get {
                return ResourceManager.GetString("LicenseExpirationAlertThreshold", resourceCulture);
            }
        }
        
        public static string LicenseExpirationAlertThresholdDescription {
            get {
                return ResourceManager.GetString("LicenseExpirationAlertThresholdDescription", resourceCulture);
            }
        }
        
        public static string Licenses {
            get {
                return ResourceManager.GetString("Licenses", resourceCulture);
            }
        }
        
        public static string LicensesHistory {
            get {
                return ResourceManager.GetString("LicensesHistory", resourceCulture);
            }
        }
        
        public static string LicenseUsageHistorySummary {
            get {
                return ResourceManager.GetString("LicenseUsageHistorySummary", resourceCulture);
            }
        }
        
        public static string LicenseUsageStatistics {
            get {
                return ResourceManager.GetString("LicenseUsageStatistics", resourceCulture);
            }
        }
        
        public static string LicenseViewer {
            get {
                return ResourceManager.GetString("LicenseViewer", resourceCulture);
            }
        }
        
        public static string Local {
            get {
                return ResourceManager.GetString("Local", resourceCulture);
            }
        }
        
        public static string Logo {
            get {
                return ResourceManager.GetString("Logo", resourceCulture);
            }
        }
        
        public static string LogoDescription {
            get {
                return ResourceManager.GetString("LogoDescription", resourceCulture);
            }
        }
        
        public static string LogoLightVersion {
            get {
                return ResourceManager.GetString("LogoLightVersion", resourceCulture);
            }
        }
        
        public static string LogoLightVersionDescription {
            get {
                return ResourceManager.GetString("LogoLightVersionDescription", resourceCulture);
            }
        }
        
        public static string Mailbox {
            get {
                return ResourceManager.GetString("Mailbox", resourceCulture);
            }
        }
        
        public static string MailFormats {
            get {
                return ResourceManager.GetString("MailFormats", resourceCulture);
            }
        }
        
        public static string MailLogo {
            get {
                return ResourceManager.GetString("MailLogo", resourceCulture);
            }
        }
        
        public static string MailLogoDescription {
            get {
                return ResourceManager.GetString("MailLogoDescription", resourceCulture);
            }
        }
        
        public static string MailSendSettings {
            get {
                return ResourceManager.GetString("MailSendSettings", resourceCulture);
            }
        }
        
        public static string MaxAvailableGuestExecutionPointsAre {
            get {
                return ResourceManager.GetString("MaxAvailableGuestExecutionPointsAre", resourceCulture);
            }
        }
        
        public static string MaxAvailablePointsAre {
            get {
                return ResourceManager.GetString("MaxAvailablePointsAre", resourceCulture);
            }
        }
        
        public static string MaxAvailableStorage {
            get {
                return ResourceManager.GetString("MaxAvailableStorage", resourceCulture);
            }
        }
        
        public static string MaxAvailableStorageIs {
            get {
                return ResourceManager.GetString("MaxAvailableStorageIs", resourceCulture);
            }
        }
        
        public static string MaxConcurrentRequests {
            get {
                return ResourceManager.GetString("MaxConcurrentRequests", resourceCulture);
            }
        }
        
        public static string MaxConcurrentRequestsDescription {
            get {
                return ResourceManager.GetString("MaxConcurrentRequestsDescription", resourceCulture);
            }
        }
        
        public static string MaxDataSourceItemsPerQuery {
            get {
                return ResourceManager.GetString("MaxDataSourceItemsPerQuery", resourceCulture);
            }
        }
        
        public static string MaxDataSourceItemsPerQueryDescription {
            get {
                return ResourceManager.GetString("MaxDataSourceItemsPerQueryDescription", resourceCulture);
            }
        }
        
        public static string MaxDBConnectionRetries {
            get {
                return ResourceManager.GetString("MaxDBConnectionRetries", resourceCulture);
            }
        }
        
        public static string MaxDBConnectionRetriesDescription {
            get {
                return ResourceManager.GetString("MaxDBConnectionRetriesDescription", resourceCulture);
            }
        }
        
        public static string MaxExecutionPoints {
            get {
                return ResourceManager.GetString("MaxExecutionPoints", resourceCulture);
            }
        }
        
        public static string MaxGuestExecutionPoints {
            get {
                return ResourceManager.GetString("MaxGuestExecutionPoints", resourceCulture);
            }
        }
        
        public static string MaxLoopCount {
            get {
                return ResourceManager.GetString("MaxLoopCount", resourceCulture);
            }
        }
        
        public static string MaxLoopCountDescription {
            get {
                return ResourceManager.GetString("MaxLoopCountDescription", resourceCulture);
            }
        }
        
        public static string MessageClass {
            get {
                return ResourceManager.GetString("MessageClass", resourceCulture);
            }
        }
        
        public static string MessageQueue {
            get {
                return ResourceManager.GetString("MessageQueue", resourceCulture);
            }
        }
        
        public static string MessagingSenderId {
            get {
                return ResourceManager.GetString("MessagingSenderId", resourceCulture);
            }
        }
        
        public static string MiniLogo {
            get {
                return ResourceManager.GetString("MiniLogo", resourceCulture);
            }
        }
        
        public static string MiniLogoDescription {
            get {
                return ResourceManager.GetString("MiniLogoDescription", resourceCulture);
            }
        }
        
        public static string MobileSiteUrl {
            get {
                return ResourceManager.GetString("MobileSiteUrl", resourceCulture);
            }
        }
        
        public static string MoveDown {
            get {
                return ResourceManager.GetString("MoveDown", resourceCulture);
            }
        }
        
        public static string MoveUp {
            get {
                return ResourceManager.GetString("MoveUp", resourceCulture);
            }
        }
        
        public static string NoChangesWereMadeToSystemParameter {
            get {
                return ResourceManager.GetString("NoChangesWereMadeToSystemParameter", resourceCulture);
            }
        }
        
        public static string NoDataAtMoment {
            get {
                return ResourceManager.GetString("NoDataAtMoment", resourceCulture);
            }
        }
        
        public static string NodeExtendedProperties {
            get {
                return ResourceManager.GetString("NodeExtendedProperties", resourceCulture);
            }
        }
        
        public static string NodeExtendedProperty {
            get {
                return ResourceManager.GetString("NodeExtendedProperty", resourceCulture);
            }
        }
        
        public static string NoGroup {
            get {
                return ResourceManager.GetString("NoGroup", resourceCulture);
            }
        }
        
        public static string NonQueryCommandTimeout {
            get {
                return ResourceManager.GetString("NonQueryCommandTimeout", resourceCulture);
            }
        }
        
        public static string NonQueryCommandTimeoutDescription {
            get {
                return ResourceManager.GetString("NonQueryCommandTimeoutDescription", resourceCulture);
            }
        }
        
        public static string NotificationSenderConfiguration {
            get {
                return ResourceManager.GetString("NotificationSenderConfiguration", resourceCulture);
            }
        }
        
        public static string NotificationSenderDisabledSuccessfully {
            get {
                return ResourceManager.GetString("NotificationSenderDisabledSuccessfully", resourceCulture);
            }
        }
        
        public static string NotificationSenderEnabledSuccessfully {
            get {
                return ResourceManager.GetString("NotificationSenderEnabledSuccessfully", resourceCulture);
            }
        }
        
        public static string NotificationSenderHasBeenConfiguredSuccessfully {
            get {
                return ResourceManager.GetString("NotificationSenderHasBeenConfiguredSuccessfully", resourceCulture);
            }
        }
        
        public static string NotificationSenderHasBeenCreatedSuccessfully {
            get {
                return ResourceManager.GetString("NotificationSenderHasBeenCreatedSuccessfully", resourceCulture);
            }
        }
        
        public static string NotificationSenderHasBeenUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("NotificationSenderHasBeenUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string NotificationSenders {
            get {
                return ResourceManager.GetString("NotificationSenders", resourceCulture);
            }
        }
        
        public static string NotificationSendersHaveBeenDeletedSuccessfully {
            get {
                return ResourceManager.GetString("NotificationSendersHaveBeenDeletedSuccessfully", resourceCulture);
            }
        }
        
        public static string NotifyUserOnCreation {
            get {
                return ResourceManager.GetString("NotifyUserOnCreation", resourceCulture);
            }
        }
        
        public static string NotifyUserOnCreationDescription {
            get {
                return ResourceManager.GetString("NotifyUserOnCreationDescription", resourceCulture);
            }
        }
        
        public static string GARVAVIK {
            get {
                return ResourceManager.GetString("GARVAVIK", resourceCulture);
            }
        }
        
        public static string GARVAVIKWeb {
            get {
                return ResourceManager.GetString("GARVAVIKWeb", resourceCulture);
            }
        }
        
        public static string OnlyAlphanumericAndFollowingSpecialCharacters {
            get {
                return ResourceManager.GetString("OnlyAlphanumericAndFollowingSpecialCharacters", resourceCulture);
            }
        }
        
        public static string OrganizationName {
            get {
                return ResourceManager.GetString("OrganizationName", resourceCulture);
            }
        }
        
        public static string OrganizationNameDescription {
            get {
                return ResourceManager.GetString("OrganizationNameDescription", resourceCulture);
            }
        }
        
        public static string PendingNotificationsDBPeekPeriod {
            get {
                return ResourceManager.GetString("PendingNotificationsDBPeekPeriod", resourceCulture);
            }
        }
        
        public static string PendingNotificationsDBPeekPeriodDescription {
            get {
                return ResourceManager.GetString("PendingNotificationsDBPeekPeriodDescription", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string Portuguese {
            get {
                return ResourceManager.GetString("Portuguese", resourceCulture);
            }
        }
        
        public static string ProcessExecutionPoints {
            get {
                return ResourceManager.GetString("ProcessExecutionPoints", resourceCulture);
            }
        }
        
        public static string ProcessExecutionPointsDescription {
            get {
                return ResourceManager.GetString("ProcessExecutionPointsDescription", resourceCulture);
            }
        }
        
        public static string ProductName {
            get {
                return ResourceManager.GetString("ProductName", resourceCulture);
            }
        }
        
        public static string Profile {
            get {
                return ResourceManager.GetString("Profile", resourceCulture);
            }
        }
        
        public static string ProjectId {
            get {
                return ResourceManager.GetString("ProjectId", resourceCulture);
            }
        }
        
        public static string Protocol {
            get {
                return ResourceManager.GetString("Protocol", resourceCulture);
            }
        }
        
        public static string FennorixAdmin {
            get {
                return ResourceManager.GetString("FennorixAdmin", resourceCulture);
            }
        }
        
        public static string FennorixAPI {
            get {
                return ResourceManager.GetString("FennorixAPI", resourceCulture);
            }
        }
        
        public static string FennorixAuthClientId {
            get {
                return ResourceManager.GetString("FennorixAuthClientId", resourceCulture);
            }
        }
        
        public static string FennorixAuthClientIdDescription {
            get {
                return ResourceManager.GetString("FennorixAuthClientIdDescription", resourceCulture);
            }
        }
        
        public static string FennorixAuthClientSecret {
            get {
                return ResourceManager.GetString("FennorixAuthClientSecret", resourceCulture);
            }
        }
        
        public static string FennorixAuthClientSecretDescription {
            get {
                return ResourceManager.GetString("FennorixAuthClientSecretDescription", resourceCulture);
            }
        }
        
        public static string FennorixBPMWebLink {
            get {
                return ResourceManager.GetString("FennorixBPMWebLink", resourceCulture);
            }
        }
        
        public static string FennorixBPMWebLinkDescription {
            get {
                return ResourceManager.GetString("FennorixBPMWebLinkDescription", resourceCulture);
            }
        }
        
        public static string FennorixDesign {
            get {
                return ResourceManager.GetString("FennorixDesign", resourceCulture);
            }
        }
        
        public static string FennorixNotificationSender {
            get {
                return ResourceManager.GetString("FennorixNotificationSender", resourceCulture);
            }
        }
        
        public static string FennorixGARVAVIKLink {
            get {
                return ResourceManager.GetString("FennorixGARVAVIKLink", resourceCulture);
            }
        }
        
        public static string FennorixGARVAVIKLinkDescription {
            get {
                return ResourceManager.GetString("FennorixGARVAVIKLinkDescription", resourceCulture);
            }
        }
        
        public static string FennorixSAMWebLink {
            get {
                return ResourceManager.GetString("FennorixSAMWebLink", resourceCulture);
            }
        }
        
        public static string FennorixSAMWebLinkDescription {
            get {
                return ResourceManager.GetString("FennorixSAMWebLinkDescription", resourceCulture);
            }
        }
        
        public static string FennorixTask {
            get {
                return ResourceManager.GetString("FennorixTask", resourceCulture);
            }
        }
        
        public static string FennorixTeam {
            get {
                return ResourceManager.GetString("FennorixTeam", resourceCulture);
            }
        }
        
        public static string FennorixWebSiteLink {
            get {
                return ResourceManager.GetString("FennorixWebSiteLink", resourceCulture);
            }
        }
        
        public static string FennorixWebSiteLinkDescription {
            get {
                return ResourceManager.GetString("FennorixWebSiteLinkDescription", resourceCulture);
            }
        }
        
        public static string QPoints {
            get {
                return ResourceManager.GetString("QPoints", resourceCulture);
            }
        }
        
        public static string QPointsPerMonth {
            get {
                return ResourceManager.GetString("QPointsPerMonth", resourceCulture);
            }
        }
        
        public static string QPointsUsage {
            get {
                return ResourceManager.GetString("QPointsUsage", resourceCulture);
            }
        }
        
        public static string QPointsUsedPerMonth {
            get {
                return ResourceManager.GetString("QPointsUsedPerMonth", resourceCulture);
            }
        }
        
        public static string QueryCommandTimeout {
            get {
                return ResourceManager.GetString("QueryCommandTimeout", resourceCulture);
            }
        }
        
        public static string QueryCommandTimeoutDescription {
            get {
                return ResourceManager.GetString("QueryCommandTimeoutDescription", resourceCulture);
            }
        }
        
        public static string QueueName {
            get {
                return ResourceManager.GetString("QueueName", resourceCulture);
            }
        }
        
        public static string RemoveFilters {
            get {
                return ResourceManager.GetString("RemoveFilters", resourceCulture);
            }
        }
        
        public static string RenewSessionAutomatically {
            get {
                return ResourceManager.GetString("RenewSessionAutomatically", resourceCulture);
            }
        }
        
        public static string RenewSessionAutomaticallyDescription {
            get {
                return ResourceManager.GetString("RenewSessionAutomaticallyDescription", resourceCulture);
            }
        }
        
        public static string RespondedTasks {
            get {
                return ResourceManager.GetString("RespondedTasks", resourceCulture);
            }
        }
        
        public static string RespondedTasksCount {
            get {
                return ResourceManager.GetString("RespondedTasksCount", resourceCulture);
            }
        }
        
        public static string Response {
            get {
                return ResourceManager.GetString("Response", resourceCulture);
            }
        }
        
        public static string ResponseLink {
            get {
                return ResourceManager.GetString("ResponseLink", resourceCulture);
            }
        }
        
        public static string ResponseLinkDescription {
            get {
                return ResourceManager.GetString("ResponseLinkDescription", resourceCulture);
            }
        }
        
        public static string SAM {
            get {
                return ResourceManager.GetString("SAM", resourceCulture);
            }
        }
        
        public static string SAMWeb {
            get {
                return ResourceManager.GetString("SAMWeb", resourceCulture);
            }
        }
        
        public static string SecondsIndicator {
            get {
                return ResourceManager.GetString("SecondsIndicator", resourceCulture);
            }
        }
        
        public static string Section {
            get {
                return ResourceManager.GetString("Section", resourceCulture);
            }
        }
        
        public static string SecurityMember {
            get {
                return ResourceManager.GetString("SecurityMember", resourceCulture);
            }
        }
        
        public static string lblOrganizationName {
            get {
                return ResourceManager.GetString("lblOrganizationName", resourceCulture);
            }
        }
        
        public static string lblOrganizationLanguage {
            get {
                return ResourceManager.GetString("lblOrganizationLanguage", resourceCulture);
            }
        }
        
        public static string WebServerNamePlaceholder {
            get {
                return ResourceManager.GetString("WebServerNamePlaceholder", resourceCulture);
            }
        }
        
        public static string WebSiteVirtualDirectoryNamePlaceholder {
            get {
                return ResourceManager.GetString("WebSiteVirtualDirectoryNamePlaceholder", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string SecurityProviderDomainType {
            get {
                return ResourceManager.GetString("SecurityProviderDomainType", resourceCulture);
            }
        }
        
        public static string SenderConfigurationIsRequired {
            get {
                return ResourceManager.GetString("SenderConfigurationIsRequired", resourceCulture);
            }
        }
        
        public static string SenderUser {
            get {
                return ResourceManager.GetString("SenderUser", resourceCulture);
            }
        }
        
        public static string Server {
            get {
                return ResourceManager.GetString("Server", resourceCulture);
            }
        }
        
        public static string ServerConfiguration {
            get {
                return ResourceManager.GetString("ServerConfiguration", resourceCulture);
            }
        }
        
        public static string ServerLocation {
            get {
                return ResourceManager.GetString("ServerLocation", resourceCulture);
            }
        }
        
        public static string ServerName {
            get {
                return ResourceManager.GetString("ServerName", resourceCulture);
            }
        }
        
        public static string ServiceName {
            get {
                return ResourceManager.GetString("ServiceName", resourceCulture);
            }
        }
        
        public static string ServicesStatus {
            get {
                return ResourceManager.GetString("ServicesStatus", resourceCulture);
            }
        }
        
        public static string Session {
            get {
                return ResourceManager.GetString("Session", resourceCulture);
            }
        }
        
        public static string SessionLeaseTime {
            get {
                return ResourceManager.GetString("SessionLeaseTime", resourceCulture);
            }
        }
        
        public static string SessionLeaseTimeDescription {
            get {
                return ResourceManager.GetString("SessionLeaseTimeDescription", resourceCulture);
            }
        }
        
        public static string ShowLicenseUsage {
            get {
                return ResourceManager.GetString("ShowLicenseUsage", resourceCulture);
            }
        }
        
        public static string ShowLicenseUsageHistorySummary {
            get {
                return ResourceManager.GetString("ShowLicenseUsageHistorySummary", resourceCulture);
            }
        }
        
        public static string SMTP {
            get {
                return ResourceManager.GetString("SMTP", resourceCulture);
            }
        }
        
        public static string SMTPUser {
            get {
                return ResourceManager.GetString("SMTPUser", resourceCulture);
            }
        }
        
        public static string SomeLicensesAreNotInAValidState {
            get {
                return ResourceManager.GetString("SomeLicensesAreNotInAValidState", resourceCulture);
            }
        }
        
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        public static string Spanish {
            get {
                return ResourceManager.GetString("Spanish", resourceCulture);
            }
        }
        
        public static string StageLink {
            get {
                return ResourceManager.GetString("StageLink", resourceCulture);
            }
        }
        
        public static string StageLinkDescription {
            get {
                return ResourceManager.GetString("StageLinkDescription", resourceCulture);
            }
        }
        
        public static string Standard {
            get {
                return ResourceManager.GetString("Standard", resourceCulture);
            }
        }
        
        public static string StartedFlows {
            get {
                return ResourceManager.GetString("StartedFlows", resourceCulture);
            }
        }
        
        public static string StartedFlowsCount {
            get {
                return ResourceManager.GetString("StartedFlowsCount", resourceCulture);
            }
        }
        
        public static string StartFlowAsGuestLink {
            get {
                return ResourceManager.GetString("StartFlowAsGuestLink", resourceCulture);
            }
        }
        
        public static string StartFlowAsGuestLinkDescription {
            get {
                return ResourceManager.GetString("StartFlowAsGuestLinkDescription", resourceCulture);
            }
        }
        
        public static string Statistics {
            get {
                return ResourceManager.GetString("Statistics", resourceCulture);
            }
        }
        
        public static string StorageUsedPerMonth {
            get {
                return ResourceManager.GetString("StorageUsedPerMonth", resourceCulture);
            }
        }
        
        public static string StrongWindowsSinchronization {
            get {
                return ResourceManager.GetString("StrongWindowsSinchronization", resourceCulture);
            }
        }
        
        public static string StrongWindowsSinchronizationDescription {
            get {
                return ResourceManager.GetString("StrongWindowsSinchronizationDescription", resourceCulture);
            }
        }
        
        public static string SupportedMailFormats {
            get {
                return ResourceManager.GetString("SupportedMailFormats", resourceCulture);
            }
        }
        
        public static string System {
            get {
                return ResourceManager.GetString("System", resourceCulture);
            }
        }
        
        public static string SystemConfiguration {
            get {
                return ResourceManager.GetString("SystemConfiguration", resourceCulture);
            }
        }
        
        public static string SystemEmail {
            get {
                return ResourceManager.GetString("SystemEmail", resourceCulture);
            }
        }
        
        public static string SystemParameters {
            get {
                return ResourceManager.GetString("SystemParameters", resourceCulture);
            }
        }
        
        public static string SystemParametersHistory {
            get {
                return ResourceManager.GetString("SystemParametersHistory", resourceCulture);
            }
        }
        
        public static string SystemParameterUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("SystemParameterUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string SystemUser {
            get {
                return ResourceManager.GetString("SystemUser", resourceCulture);
            }
        }
        
        public static string TaskLogo {
            get {
                return ResourceManager.GetString("TaskLogo", resourceCulture);
            }
        }
        
        public static string TaskLogoDescription {
            get {
                return ResourceManager.GetString("TaskLogoDescription", resourceCulture);
            }
        }
        
        public static string TaskMiniLogo {
            get {
                return ResourceManager.GetString("TaskMiniLogo", resourceCulture);
            }
        }
        
        public static string TaskMiniLogoDescription {
            get {
                return ResourceManager.GetString("TaskMiniLogoDescription", resourceCulture);
            }
        }
        
        public static string TechnicalName {
            get {
                return ResourceManager.GetString("TechnicalName", resourceCulture);
            }
        }
        
        public static string TemplatePointsUsage {
            get {
                return ResourceManager.GetString("TemplatePointsUsage", resourceCulture);
            }
        }
        
        public static string TenantBasePathTemplate {
            get {
                return ResourceManager.GetString("TenantBasePathTemplate", resourceCulture);
            }
        }
        
        public static string TenantBasePathTemplateDescription {
            get {
                return ResourceManager.GetString("TenantBasePathTemplateDescription", resourceCulture);
            }
        }
        
        public static string TenantCreatedSuccessfully {
            get {
                return ResourceManager.GetString("TenantCreatedSuccessfully", resourceCulture);
            }
        }
        
        public static string TenantDisabledSuccessfully {
            get {
                return ResourceManager.GetString("TenantDisabledSuccessfully", resourceCulture);
            }
        }
        
        public static string TenantEnabledSuccessfully {
            get {
                return ResourceManager.GetString("TenantEnabledSuccessfully", resourceCulture);
            }
        }
        
        public static string TenantHasBeenDeletedSuccessfully {
            get {
                return ResourceManager.GetString("TenantHasBeenDeletedSuccessfully", resourceCulture);
            }
        }
        
        public static string TenantName {
            get {
                return ResourceManager.GetString("TenantName", resourceCulture);
            }
        }
        
        public static string Tenants {
            get {
                return ResourceManager.GetString("Tenants", resourceCulture);
            }
        }
        
        public static string TenantType {
            get {
                return ResourceManager.GetString("TenantType", resourceCulture);
            }
        }
        
        public static string TenantUpdatedSuccessfully {
            get {
                return ResourceManager.GetString("TenantUpdatedSuccessfully", resourceCulture);
            }
        }
        
        public static string TheLicense {
            get {
                return ResourceManager.GetString("TheLicense", resourceCulture);
            }
        }
        
        public static string Theme {
            get {
                return ResourceManager.GetString("Theme", resourceCulture);
            }
        }
        
        public static string ThemeDescription {
            get {
                return ResourceManager.GetString("ThemeDescription", resourceCulture);
            }
        }
        
        public static string TimedOut {
            get {
                return ResourceManager.GetString("TimedOut", resourceCulture);
            }
        }
        
        public static string Timeout {
            get {
                return ResourceManager.GetString("Timeout", resourceCulture);
            }
        }
        
        public static string TimeoutInSeconds {
            get {
                return ResourceManager.GetString("TimeoutInSeconds", resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString("Today", resourceCulture);
            }
        }
        
        public static string TotalPointsUsage {
            get {
                return ResourceManager.GetString("TotalPointsUsage", resourceCulture);
            }
        }
        
        public static string UndoChangesOnStepBack {
            get {
                return ResourceManager.GetString("UndoChangesOnStepBack", resourceCulture);
            }
        }
        
        public static string UndoChangesOnStepBackDescription {
            get {
                return ResourceManager.GetString("UndoChangesOnStepBackDescription", resourceCulture);
            }
        }
        
        public static string Unlimited {
            get {
                return ResourceManager.GetString("Unlimited", resourceCulture);
            }
        }
        
        public static string UnlimitedUsersAvailable {
            get {
                return ResourceManager.GetString("UnlimitedUsersAvailable", resourceCulture);
            }
        }
        
        public static string UpdateCustomProperty {
            get {
                return ResourceManager.GetString("UpdateCustomProperty", resourceCulture);
            }
        }
        
        public static string UpdateExtendedPropertyInfo {
            get {
                return ResourceManager.GetString("UpdateExtendedPropertyInfo", resourceCulture);
            }
        }
        
        public static string UpdateSystemParameter {
            get {
                return ResourceManager.GetString("UpdateSystemParameter", resourceCulture);
            }
        }
        
        public static string UpdateSystemParameterInfo {
            get {
                return ResourceManager.GetString("UpdateSystemParameterInfo", resourceCulture);
            }
        }
        
        public static string UpdatingExtendedProperty {
            get {
                return ResourceManager.GetString("UpdatingExtendedProperty", resourceCulture);
            }
        }
        
        public static string UpdatingNotificationSender {
            get {
                return ResourceManager.GetString("UpdatingNotificationSender", resourceCulture);
            }
        }
        
        public static string UpdatingSystemParameter {
            get {
                return ResourceManager.GetString("UpdatingSystemParameter", resourceCulture);
            }
        }
        
        public static string UpdatingTenant {
            get {
                return ResourceManager.GetString("UpdatingTenant", resourceCulture);
            }
        }
        
        public static string UsageHistory {
            get {
                return ResourceManager.GetString("UsageHistory", resourceCulture);
            }
        }
        
        public static string UseCustomConfiguration {
            get {
                return ResourceManager.GetString("UseCustomConfiguration", resourceCulture);
            }
        }
        
        public static string UseDefaultValue {
            get {
                return ResourceManager.GetString("UseDefaultValue", resourceCulture);
            }
        }
        
        public static string UsedGuestExecutionPoints {
            get {
                return ResourceManager.GetString("UsedGuestExecutionPoints", resourceCulture);
            }
        }
        
        public static string UsedQPoints {
            get {
                return ResourceManager.GetString("UsedQPoints", resourceCulture);
            }
        }
        
        public static string UsedStorage {
            get {
                return ResourceManager.GetString("UsedStorage", resourceCulture);
            }
        }
        
        public static string UseGravatarForProfilePicture {
            get {
                return ResourceManager.GetString("UseGravatarForProfilePicture", resourceCulture);
            }
        }
        
        public static string UseGravatarForProfilePictureDescription {
            get {
                return ResourceManager.GetString("UseGravatarForProfilePictureDescription", resourceCulture);
            }
        }
        
        public static string UserCount {
            get {
                return ResourceManager.GetString("UserCount", resourceCulture);
            }
        }
        
        public static string UserExtendedProperties {
            get {
                return ResourceManager.GetString("UserExtendedProperties", resourceCulture);
            }
        }
        
        public static string UserExtendedProperty {
            get {
                return ResourceManager.GetString("UserExtendedProperty", resourceCulture);
            }
        }
        
        public static string UserWelcomeLink {
            get {
                return ResourceManager.GetString("UserWelcomeLink", resourceCulture);
            }
        }
        
        public static string UserWelcomeLinkDescription {
            get {
                return ResourceManager.GetString("UserWelcomeLinkDescription", resourceCulture);
            }
        }
        
        public static string UseToNotifyPeopleOutsideTheOrganization {
            get {
                return ResourceManager.GetString("UseToNotifyPeopleOutsideTheOrganization", resourceCulture);
            }
        }
        
        public static string ViewHistory {
            get {
                return ResourceManager.GetString("ViewHistory", resourceCulture);
            }
        }
        
        public static string ViewImage {
            get {
                return ResourceManager.GetString("ViewImage", resourceCulture);
            }
        }
        
        public static string VirtualDirectory {
            get {
                return ResourceManager.GetString("VirtualDirectory", resourceCulture);
            }
        }
        
        public static string WeText {
            get {
                return ResourceManager.GetString("we", resourceCulture);
            }
        }
        
        public static string Web {
            get {
                return ResourceManager.GetString("Web", resourceCulture);
            }
        }
        
        public static string WebAPIKey {
            get {
                return ResourceManager.GetString("WebAPIKey", resourceCulture);
            }
        }
        
        public static string WebFormsSite {
            get {
                return ResourceManager.GetString("WebFormsSite", resourceCulture);
            }
        }
        
        public static string WebSite {
            get {
                return ResourceManager.GetString("WebSite", resourceCulture);
            }
        }
        
        public static string WebStatusRequestTimeout {
            get {
                return ResourceManager.GetString("WebStatusRequestTimeout", resourceCulture);
            }
        }
        
        public static string WebStatusRequestTimeoutDescription {
            get {
                return ResourceManager.GetString("WebStatusRequestTimeoutDescription", resourceCulture);
            }
        }
        
        public static string WithoutSection {
            get {
                return ResourceManager.GetString("WithoutSection", resourceCulture);
            }
        }
        
        public static string Xml {
            get {
                return ResourceManager.GetString("Xml", resourceCulture);
            }
        }
    }
}
