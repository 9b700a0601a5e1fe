namespace Fennorix.GARVAVIK.Mvc.Site.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(g.fi(-849165744), typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Access {
            get {
                return ResourceManager.GetString(g.fi(-849165790), resourceCulture);
            }
        }

        public static string AccessLevel {
            get {
                return ResourceManager.GetString(g.fi(-849159645), resourceCulture);
            }
        }

        public static string ActionClass {
            get {
                return ResourceManager.GetString(g.fi(-849165779), resourceCulture);
            }
        }

        public static string ActionCompletedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849165821), resourceCulture);
            }
        }

        public static string ActionInProgress {
            get {
                return ResourceManager.GetString(g.fi(-849165572), resourceCulture);
            }
        }

        public static string ActionPerformed {
            get {
                return ResourceManager.GetString(g.fi(-849165611), resourceCulture);
            }
        }

        public static string ActionsHistory {
            get {
                return ResourceManager.GetString(g.fi(-849165617), resourceCulture);
            }
        }

        public static string ActiveDirectory {
            get {
                return ResourceManager.GetString(g.fi(-849165662), resourceCulture);
            }
        }

        public static string Actuate {
            get {
                return ResourceManager.GetString(g.fi(-849165676), resourceCulture);
            }
        }

        public static string Add {
            get {
                return ResourceManager.GetString(g.fi(-849160727), resourceCulture);
            }
        }

        public static string Added {
            get {
                return ResourceManager.GetString(g.fi(-849165690), resourceCulture);
            }
        }

        public static string AdditionalProperties {
            get {
                return ResourceManager.GetString(g.fi(-849163030), resourceCulture);
            }
        }

        public static string ADProperties {
            get {
                return ResourceManager.GetString(g.fi(-849166990), resourceCulture);
            }
        }

        public static string Advanced {
            get {
                return ResourceManager.GetString(g.fi(-849162977), resourceCulture);
            }
        }

        public static string AllFieldsMustHaveAValue {
            get {
                return ResourceManager.GetString(g.fi(-849167001), resourceCulture);
            }
        }

        public static string AllUsersMustHaveALoginName {
            get {
                return ResourceManager.GetString(g.fi(-849167039), resourceCulture);
            }
        }

        public static string AllUsersMustHaveAnAssociatedSecurityProvider {
            get {
                return ResourceManager.GetString(g.fi(-849167072), resourceCulture);
            }
        }

        public static string AllUsersMustHaveTheSameSecurityProvider {
            get {
                return ResourceManager.GetString(g.fi(-849166859), resourceCulture);
            }
        }

        public static string AnErrorOcurredValidatingTheLoginName {
            get {
                return ResourceManager.GetString(g.fi(-849166905), resourceCulture);
            }
        }

        public static string API {
            get {
                return ResourceManager.GetString(g.fi(-849166932), resourceCulture);
            }
        }

        public static string Assigned {
            get {
                return ResourceManager.GetString(g.fi(-849166950), resourceCulture);
            }
        }

        public static string AttachmentName {
            get {
                return ResourceManager.GetString(g.fi(-849166965), resourceCulture);
            }
        }

        public static string Attachments {
            get {
                return ResourceManager.GetString(g.fi(-849163482), resourceCulture);
            }
        }

        public static string AttachmentsCreatedModifiedCheckedOutMember {
            get {
                return ResourceManager.GetString(g.fi(-849167234), resourceCulture);
            }
        }

        public static string AttachmentVersion {
            get {
                return ResourceManager.GetString(g.fi(-849167283), resourceCulture);
            }
        }

        public static string AuditOf {
            get {
                return ResourceManager.GetString(g.fi(-849167323), resourceCulture);
            }
        }

        public static string AuthenticationType {
            get {
                return ResourceManager.GetString(g.fi(-849158987), resourceCulture);
            }
        }

        public static string AuthorityAudience {
            get {
                return ResourceManager.GetString(g.fi(-849159992), resourceCulture);
            }
        }

        public static string AvailableUserLicenses {
            get {
                return ResourceManager.GetString(g.fi(-849167337), resourceCulture);
            }
        }

        public static string AzureActiveDirectory {
            get {
                return ResourceManager.GetString(g.fi(-849167117), resourceCulture);
            }
        }

        public static string AzureAdMultipleOrgs {
            get {
                return ResourceManager.GetString(g.fi(-849167128), resourceCulture);
            }
        }

        public static string AzureAdMyOrg {
            get {
                return ResourceManager.GetString(g.fi(-849167162), resourceCulture);
            }
        }

        public static string BaseDistinguishedName {
            get {
                return ResourceManager.GetString(g.fi(-849158281), resourceCulture);
            }
        }

        public static string BehavesAsWorkQueue {
            get {
                return ResourceManager.GetString(g.fi(-849167173), resourceCulture);
            }
        }

        public static string BPA {
            get {
                return ResourceManager.GetString(g.fi(-849167214), resourceCulture);
            }
        }

        public static string BPM {
            get {
                return ResourceManager.GetString(g.fi(-849167208), resourceCulture);
            }
        }

        public static string BPMWeb {
            get {
                return ResourceManager.GetString(g.fi(-849167226), resourceCulture);
            }
        }

        public static string Calendar {
            get {
                return ResourceManager.GetString(g.fi(-849166479), resourceCulture);
            }
        }

        public static string CalendarConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849166494), resourceCulture);
            }
        }

        public static string CalendarCreatedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849166515), resourceCulture);
            }
        }

        public static string Calendars {
            get {
                return ResourceManager.GetString(g.fi(-849160388), resourceCulture);
            }
        }

        public static string CalendarSettings {
            get {
                return ResourceManager.GetString(g.fi(-849166573), resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString(g.fi(-849166588), resourceCulture);
            }
        }

        public static string CannotEnableUserLicenseUsageExceeded {
            get {
                return ResourceManager.GetString(g.fi(-849166345), resourceCulture);
            }
        }

        public static string CannotEnableUsersLicenseUsageExceeded {
            get {
                return ResourceManager.GetString(g.fi(-849166372), resourceCulture);
            }
        }

        public static string CannotPaste {
            get {
                return ResourceManager.GetString(g.fi(-849166424), resourceCulture);
            }
        }

        public static string ChangesMadeManagerOfGroupOrNodes {
            get {
                return ResourceManager.GetString(g.fi(-849166434), resourceCulture);
            }
        }

        public static string ChangesMadeMembershipGroups {
            get {
                return ResourceManager.GetString(g.fi(-849166745), resourceCulture);
            }
        }

        public static string ChangesMadeMembershipRoles {
            get {
                return ResourceManager.GetString(g.fi(-849166779), resourceCulture);
            }
        }

        public static string ClientId {
            get {
                return ResourceManager.GetString(g.fi(-849160032), resourceCulture);
            }
        }

        public static string Comment {
            get {
                return ResourceManager.GetString(g.fi(-849166812), resourceCulture);
            }
        }

        public static string ComponentNotSupported {
            get {
                return ResourceManager.GetString(g.fi(-849166826), resourceCulture);
            }
        }

        public static string Configuration {
            get {
                return ResourceManager.GetString(g.fi(-849166606), resourceCulture);
            }
        }

        public static string ConfigurationForNewUsersSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849166618), resourceCulture);
            }
        }

        public static string ConfirmActionSelectedElements {
            get {
                return ResourceManager.GetString(g.fi(-849166666), resourceCulture);
            }
        }

        public static string ConfirmActionToOnlySelectedElement {
            get {
                return ResourceManager.GetString(g.fi(-849166694), resourceCulture);
            }
        }

        public static string ConfirmDeleteGroup {
            get {
                return ResourceManager.GetString(g.fi(-849168031), resourceCulture);
            }
        }

        public static string ConfirmDeleteMembers {
            get {
                return ResourceManager.GetString(g.fi(-849168040), resourceCulture);
            }
        }

        public static string ConfirmDeleteNodePrefix {
            get {
                return ResourceManager.GetString(g.fi(-849168075), resourceCulture);
            }
        }

        public static string ConfirmDeleteUser {
            get {
                return ResourceManager.GetString(g.fi(-849168105), resourceCulture);
            }
        }

        public static string ConfirmModifyDefaultState {
            get {
                return ResourceManager.GetString(g.fi(-849168113), resourceCulture);
            }
        }

        public static string Copy {
            get {
                return ResourceManager.GetString(g.fi(-849167889), resourceCulture);
            }
        }

        public static string Create {
            get {
                return ResourceManager.GetString(g.fi(-849167916), resourceCulture);
            }
        }

        public static string CreateNode {
            get {
                return ResourceManager.GetString(g.fi(-849167929), resourceCulture);
            }
        }

        public static string CreateNodeInSelectedNode {
            get {
                return ResourceManager.GetString(g.fi(-849167946), resourceCulture);
            }
        }

        public static string CreatingNode {
            get {
                return ResourceManager.GetString(g.fi(-849167977), resourceCulture);
            }
        }

        public static string CredentialsUsedToDueryDirectory {
            get {
                return ResourceManager.GetString(g.fi(-849167996), resourceCulture);
            }
        }

        public static string CredentialsUsedToQueryTheLDAPDirectory {
            get {
                return ResourceManager.GetString(g.fi(-849168274), resourceCulture);
            }
        }

        public static string CurrentEnabledUsers {
            get {
                return ResourceManager.GetString(g.fi(-849168327), resourceCulture);
            }
        }

        public static string Cut {
            get {
                return ResourceManager.GetString(g.fi(-849168361), resourceCulture);
            }
        }

        public static string DataImportedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849168355), resourceCulture);
            }
        }

        public static string DateFrom {
            get {
                return ResourceManager.GetString(g.fi(-849168135), resourceCulture);
            }
        }

        public static string DateFromCannotBeAfterDateTo {
            get {
                return ResourceManager.GetString(g.fi(-849168150), resourceCulture);
            }
        }

        public static string DateFromCannotBeAfterDateToForWorkQueueValidity {
            get {
                return ResourceManager.GetString(g.fi(-849168184), resourceCulture);
            }
        }

        public static string DateTo {
            get {
                return ResourceManager.GetString(g.fi(-849168254), resourceCulture);
            }
        }

        public static string Default {
            get {
                return ResourceManager.GetString(g.fi(-849157220), resourceCulture);
            }
        }

        public static string DefinedIn {
            get {
                return ResourceManager.GetString(g.fi(-849168243), resourceCulture);
            }
        }

        public static string DefinedInCurrentNode {
            get {
                return ResourceManager.GetString(g.fi(-849167491), resourceCulture);
            }
        }

        public static string DefinesAddresseesToNotify {
            get {
                return ResourceManager.GetString(g.fi(-849167526), resourceCulture);
            }
        }

        public static string DefinesPeriodOfValidity {
            get {
                return ResourceManager.GetString(g.fi(-849167558), resourceCulture);
            }
        }

        public static string Delete {
            get {
                return ResourceManager.GetString(g.fi(-849160792), resourceCulture);
            }
        }

        public static string DeletingMembers {
            get {
                return ResourceManager.GetString(g.fi(-849167596), resourceCulture);
            }
        }

        public static string DeletingNode {
            get {
                return ResourceManager.GetString(g.fi(-849167602), resourceCulture);
            }
        }

        public static string DescriptionAttribute {
            get {
                return ResourceManager.GetString(g.fi(-849167389), resourceCulture);
            }
        }

        public static string DirectoryExplorer {
            get {
                return ResourceManager.GetString(g.fi(-849167400), resourceCulture);
            }
        }

        public static string DirectoryId {
            get {
                return ResourceManager.GetString(g.fi(-849160047), resourceCulture);
            }
        }

        public static string DirectoryServiceConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849167440), resourceCulture);
            }
        }

        public static string DirectoryServiceMustBeConfigured {
            get {
                return ResourceManager.GetString(g.fi(-849167477), resourceCulture);
            }
        }

        public static string DirectoryServiceType {
            get {
                return ResourceManager.GetString(g.fi(-849158952), resourceCulture);
            }
        }

        public static string Disable {
            get {
                return ResourceManager.GetString(g.fi(-849161216), resourceCulture);
            }
        }

        public static string Disabled {
            get {
                return ResourceManager.GetString(g.fi(-849167764), resourceCulture);
            }
        }

        public static string DisableMembers {
            get {
                return ResourceManager.GetString(g.fi(-849167779), resourceCulture);
            }
        }

        public static string DisableNode {
            get {
                return ResourceManager.GetString(g.fi(-849167824), resourceCulture);
            }
        }

        public static string DisablingMembers {
            get {
                return ResourceManager.GetString(g.fi(-849167834), resourceCulture);
            }
        }

        public static string DisablingNode {
            get {
                return ResourceManager.GetString(g.fi(-849167841), resourceCulture);
            }
        }

        public static string DueDate {
            get {
                return ResourceManager.GetString(g.fi(-849167629), resourceCulture);
            }
        }

        public static string Edit {
            get {
                return ResourceManager.GetString(g.fi(-849160756), resourceCulture);
            }
        }

        public static string Email {
            get {
                return ResourceManager.GetString(g.fi(-849161302), resourceCulture);
            }
        }

        public static string EmailAddress {
            get {
                return ResourceManager.GetString(g.fi(-849167619), resourceCulture);
            }
        }

        public static string EmailAttribute {
            get {
                return ResourceManager.GetString(g.fi(-849167662), resourceCulture);
            }
        }

        public static string Enable {
            get {
                return ResourceManager.GetString(g.fi(-849161134), resourceCulture);
            }
        }

        public static string Enabled {
            get {
                return ResourceManager.GetString(g.fi(-849161238), resourceCulture);
            }
        }

        public static string EnabledAttribute {
            get {
                return ResourceManager.GetString(g.fi(-849167675), resourceCulture);
            }
        }

        public static string EnableDisableUsers {
            get {
                return ResourceManager.GetString(g.fi(-849167682), resourceCulture);
            }
        }

        public static string EnabledUsers {
            get {
                return ResourceManager.GetString(g.fi(-849167723), resourceCulture);
            }
        }

        public static string EnableMembers {
            get {
                return ResourceManager.GetString(g.fi(-849167734), resourceCulture);
            }
        }

        public static string EnableNode {
            get {
                return ResourceManager.GetString(g.fi(-849169026), resourceCulture);
            }
        }

        public static string EnablingMembers {
            get {
                return ResourceManager.GetString(g.fi(-849169043), resourceCulture);
            }
        }

        public static string EnablingNode {
            get {
                return ResourceManager.GetString(g.fi(-849169081), resourceCulture);
            }
        }

        public static string ErrorAddInstancesIsNotAllowed {
            get {
                return ResourceManager.GetString(g.fi(-849169100), resourceCulture);
            }
        }

        public static string ErrorCreatingNode {
            get {
                return ResourceManager.GetString(g.fi(-849169128), resourceCulture);
            }
        }

        public static string ErrorDeletingMembers {
            get {
                return ResourceManager.GetString(g.fi(-849168912), resourceCulture);
            }
        }

        public static string ErrorDeletingNode {
            get {
                return ResourceManager.GetString(g.fi(-849168915), resourceCulture);
            }
        }

        public static string ErrorDisablingMembers {
            get {
                return ResourceManager.GetString(g.fi(-849168955), resourceCulture);
            }
        }

        public static string ErrorDisablingNode {
            get {
                return ResourceManager.GetString(g.fi(-849168991), resourceCulture);
            }
        }

        public static string ErrorEnablingMembers {
            get {
                return ResourceManager.GetString(g.fi(-849169000), resourceCulture);
            }
        }

        public static string ErrorEnablingNode {
            get {
                return ResourceManager.GetString(g.fi(-849169291), resourceCulture);
            }
        }

        public static string ErrorExecutingAction {
            get {
                return ResourceManager.GetString(g.fi(-849169299), resourceCulture);
            }
        }

        public static string ErrorExportingNodes {
            get {
                return ResourceManager.GetString(g.fi(-849169334), resourceCulture);
            }
        }

        public static string ErrorImportingNodes {
            get {
                return ResourceManager.GetString(g.fi(-849169376), resourceCulture);
            }
        }

        public static string ErrorMovingNode {
            get {
                return ResourceManager.GetString(g.fi(-849169378), resourceCulture);
            }
        }

        public static string ErrorNoLessInstancesAreAllowed {
            get {
                return ResourceManager.GetString(g.fi(-849169168), resourceCulture);
            }
        }

        public static string ErrorNoMoreInstancesAreAllowed {
            get {
                return ResourceManager.GetString(g.fi(-849169189), resourceCulture);
            }
        }

        public static string ErrorNoMoreMembersAreAllowed {
            get {
                return ResourceManager.GetString(g.fi(-849169218), resourceCulture);
            }
        }

        public static string ErrorNotGuid {
            get {
                return ResourceManager.GetString(g.fi(-849169277), resourceCulture);
            }
        }

        public static string ErrorOnlyOneItemAllowed {
            get {
                return ResourceManager.GetString(g.fi(-849168528), resourceCulture);
            }
        }

        public static string ErrorOnlyOneItemPerInstance {
            get {
                return ResourceManager.GetString(g.fi(-849168558), resourceCulture);
            }
        }

        public static string ErrorPastingItems {
            get {
                return ResourceManager.GetString(g.fi(-849168592), resourceCulture);
            }
        }

        public static string ErrorRefreshingNode {
            get {
                return ResourceManager.GetString(g.fi(-849168600), resourceCulture);
            }
        }

        public static string ErrorRemoveInstancesIsNotAllowed {
            get {
                return ResourceManager.GetString(g.fi(-849168634), resourceCulture);
            }
        }

        public static string ErrorRenamingNode {
            get {
                return ResourceManager.GetString(g.fi(-849168401), resourceCulture);
            }
        }

        public static string ErrorRequired {
            get {
                return ResourceManager.GetString(g.fi(-849168441), resourceCulture);
            }
        }

        public static string ErrorSavingConfigurationForNewUsers {
            get {
                return ResourceManager.GetString(g.fi(-849168453), resourceCulture);
            }
        }

        public static string ErrorSavingSecuritySettingsButNodeConfigurationSaved {
            get {
                return ResourceManager.GetString(g.fi(-849168511), resourceCulture);
            }
        }

        public static string ErrorSavingSecuritySettingsButQueueConfigurationSaved {
            get {
                return ResourceManager.GetString(g.fi(-849168802), resourceCulture);
            }
        }

        public static string ErrorsImportingData {
            get {
                return ResourceManager.GetString(g.fi(-849168870), resourceCulture);
            }
        }

        public static string Export {
            get {
                return ResourceManager.GetString(g.fi(-849168656), resourceCulture);
            }
        }

        public static string ExportAsXmlFile {
            get {
                return ResourceManager.GetString(g.fi(-849168669), resourceCulture);
            }
        }

        public static string ExportCompressFile {
            get {
                return ResourceManager.GetString(g.fi(-849168683), resourceCulture);
            }
        }

        public static string ExportingNodes {
            get {
                return ResourceManager.GetString(g.fi(-849168692), resourceCulture);
            }
        }

        public static string ExportNodeToFile {
            get {
                return ResourceManager.GetString(g.fi(-849168729), resourceCulture);
            }
        }

        public static string FirstIn {
            get {
                return ResourceManager.GetString(g.fi(-849161808), resourceCulture);
            }
        }

        public static string FirstOut {
            get {
                return ResourceManager.GetString(g.fi(-849161822), resourceCulture);
            }
        }

        public static string FixedDateNotificationTime {
            get {
                return ResourceManager.GetString(g.fi(-849162168), resourceCulture);
            }
        }

        public static string FixMissingReferences {
            get {
                return ResourceManager.GetString(g.fi(-849168744), resourceCulture);
            }
        }

        public static string FlowCorrelativeId {
            get {
                return ResourceManager.GetString(g.fi(-849170059), resourceCulture);
            }
        }

        public static string FlowLog {
            get {
                return ResourceManager.GetString(g.fi(-849163372), resourceCulture);
            }
        }

        public static string FlowLogEntriesAssociatedWithMember {
            get {
                return ResourceManager.GetString(g.fi(-849170067), resourceCulture);
            }
        }

        public static string FlowName {
            get {
                return ResourceManager.GetString(g.fi(-849170124), resourceCulture);
            }
        }

        public static string FlowRoles {
            get {
                return ResourceManager.GetString(g.fi(-849162708), resourceCulture);
            }
        }

        public static string FlowRolesWithThisMember {
            get {
                return ResourceManager.GetString(g.fi(-849170139), resourceCulture);
            }
        }

        public static string Flows {
            get {
                return ResourceManager.GetString(g.fi(-849163386), resourceCulture);
            }
        }

        public static string FlowsStartedOrEndedByMember {
            get {
                return ResourceManager.GetString(g.fi(-849170169), resourceCulture);
            }
        }

        public static string FlowStages {
            get {
                return ResourceManager.GetString(g.fi(-849163271), resourceCulture);
            }
        }

        public static string FlowStagesWithMemberAsAddressee {
            get {
                return ResourceManager.GetString(g.fi(-849169947), resourceCulture);
            }
        }

        public static string FlowSteps {
            get {
                return ResourceManager.GetString(g.fi(-849163500), resourceCulture);
            }
        }

        public static string FlowStepsWithMemberAsAddressee {
            get {
                return ResourceManager.GetString(g.fi(-849169969), resourceCulture);
            }
        }

        public static string FQDN {
            get {
                return ResourceManager.GetString(g.fi(-849170030), resourceCulture);
            }
        }

        public static string Friday {
            get {
                return ResourceManager.GetString(g.fi(-849170017), resourceCulture);
            }
        }

        public static string General {
            get {
                return ResourceManager.GetString(g.fi(-849158930), resourceCulture);
            }
        }

        public static string Google_Microsoft {
            get {
                return ResourceManager.GetString(g.fi(-849170038), resourceCulture);
            }
        }

        public static string GroupCannotBeManagerOfItself {
            get {
                return ResourceManager.GetString(g.fi(-849170333), resourceCulture);
            }
        }

        public static string GroupCannotBeMemberOfItself {
            get {
                return ResourceManager.GetString(g.fi(-849170368), resourceCulture);
            }
        }

        public static string GroupConfiguration {
            get {
                return ResourceManager.GetString(g.fi(-849170394), resourceCulture);
            }
        }

        public static string GroupConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849170403), resourceCulture);
            }
        }

        public static string GroupCreatedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849170197), resourceCulture);
            }
        }

        public static string GroupManagers {
            get {
                return ResourceManager.GetString(g.fi(-849170236), resourceCulture);
            }
        }

        public static string GroupMembersNames {
            get {
                return ResourceManager.GetString(g.fi(-849170248), resourceCulture);
            }
        }

        public static string GroupRoles {
            get {
                return ResourceManager.GetString(g.fi(-849170288), resourceCulture);
            }
        }

        public static string Groups {
            get {
                return ResourceManager.GetString(g.fi(-849162719), resourceCulture);
            }
        }

        public static string GroupsMembership {
            get {
                return ResourceManager.GetString(g.fi(-849166291), resourceCulture);
            }
        }

        public static string GroupsWithThisMember {
            get {
                return ResourceManager.GetString(g.fi(-849170297), resourceCulture);
            }
        }

        public static string Help {
            get {
                return ResourceManager.GetString(g.fi(-849169540), resourceCulture);
            }
        }

        public static string Hide {
            get {
                return ResourceManager.GetString(g.fi(-849169559), resourceCulture);
            }
        }

        public static string History {
            get {
                return ResourceManager.GetString(g.fi(-849158904), resourceCulture);
            }
        }

        public static string HistoryChangesNodesPermissions {
            get {
                return ResourceManager.GetString(g.fi(-849169578), resourceCulture);
            }
        }

        public static string HistoryChangesPackagesPermissions {
            get {
                return ResourceManager.GetString(g.fi(-849169607), resourceCulture);
            }
        }

        public static string HistoryChangesToolsPermissions {
            get {
                return ResourceManager.GetString(g.fi(-849169663), resourceCulture);
            }
        }

        public static string HistoryOfEnabledUsers {
            get {
                return ResourceManager.GetString(g.fi(-849169436), resourceCulture);
            }
        }

        public static string Holidays {
            get {
                return ResourceManager.GetString(g.fi(-849160267), resourceCulture);
            }
        }

        public static string HolidaysWithSameDate {
            get {
                return ResourceManager.GetString(g.fi(-849169472), resourceCulture);
            }
        }

        public static string HowToUseFennorixTeam {
            get {
                return ResourceManager.GetString(g.fi(-849169475), resourceCulture);
            }
        }

        public static string HttpRequestValidationExceptionMessage {
            get {
                return ResourceManager.GetString(g.fi(-849169515), resourceCulture);
            }
        }

        public static string IMAddress {
            get {
                return ResourceManager.GetString(g.fi(-849161622), resourceCulture);
            }
        }

        public static string Import {
            get {
                return ResourceManager.GetString(g.fi(-849169823), resourceCulture);
            }
        }

        public static string ImportAborted {
            get {
                return ResourceManager.GetString(g.fi(-849169812), resourceCulture);
            }
        }

        public static string ImportDataToUser {
            get {
                return ResourceManager.GetString(g.fi(-849169856), resourceCulture);
            }
        }

        public static string ImportingNodes {
            get {
                return ResourceManager.GetString(g.fi(-849169863), resourceCulture);
            }
        }

        public static string ImportMemberFromDirectory {
            get {
                return ResourceManager.GetString(g.fi(-849169876), resourceCulture);
            }
        }

        public static string ImportNodeFromFile {
            get {
                return ResourceManager.GetString(g.fi(-849169908), resourceCulture);
            }
        }

        public static string ImportNodeTreeFromDirectory {
            get {
                return ResourceManager.GetString(g.fi(-849169685), resourceCulture);
            }
        }

        public static string ImportUsersFromDirectory {
            get {
                return ResourceManager.GetString(g.fi(-849169719), resourceCulture);
            }
        }

        public static string ImportUsersToNode {
            get {
                return ResourceManager.GetString(g.fi(-849169750), resourceCulture);
            }
        }

        public static string Inheritance {
            get {
                return ResourceManager.GetString(g.fi(-849169790), resourceCulture);
            }
        }

        public static string InstitutionalSite {
            get {
                return ResourceManager.GetString(g.fi(-849171088), resourceCulture);
            }
        }

        public static string InvalidDestinationNode {
            get {
                return ResourceManager.GetString(g.fi(-849171096), resourceCulture);
            }
        }

        public static string InvalidEmail {
            get {
                return ResourceManager.GetString(g.fi(-849171125), resourceCulture);
            }
        }

        public static string InvalidEntry {
            get {
                return ResourceManager.GetString(g.fi(-849171144), resourceCulture);
            }
        }

        public static string InvalidFileExtension {
            get {
                return ResourceManager.GetString(g.fi(-849171155), resourceCulture);
            }
        }

        public static string InvalidMemberList {
            get {
                return ResourceManager.GetString(g.fi(-849171190), resourceCulture);
            }
        }

        public static string InvalidNodeId {
            get {
                return ResourceManager.GetString(g.fi(-849170974), resourceCulture);
            }
        }

        public static string IsLaborDay {
            get {
                return ResourceManager.GetString(g.fi(-849170986), resourceCulture);
            }
        }

        public static string IsValidEntriesCount {
            get {
                return ResourceManager.GetString(g.fi(-849171003), resourceCulture);
            }
        }

        public static string ItemsPastedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849171037), resourceCulture);
            }
        }

        public static string ItemsRemovedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849171043), resourceCulture);
            }
        }

        public static string ItIsNotPossibleEnterHolidaysWithSameDate {
            get {
                return ResourceManager.GetString(g.fi(-849171335), resourceCulture);
            }
        }

        public static string KeyAlreadyDefinedInExtendedProperties {
            get {
                return ResourceManager.GetString(g.fi(-849171382), resourceCulture);
            }
        }

        public static string LaborDays {
            get {
                return ResourceManager.GetString(g.fi(-849162133), resourceCulture);
            }
        }

        public static string Ldap {
            get {
                return ResourceManager.GetString(g.fi(-849171434), resourceCulture);
            }
        }

        public static string LdapPath {
            get {
                return ResourceManager.GetString(g.fi(-849161638), resourceCulture);
            }
        }

        public static string LdapProperties {
            get {
                return ResourceManager.GetString(g.fi(-849171453), resourceCulture);
            }
        }

        public static string LicenseFile {
            get {
                return ResourceManager.GetString(g.fi(-849171210), resourceCulture);
            }
        }

        public static string LicensesAboutToExpire {
            get {
                return ResourceManager.GetString(g.fi(-849171228), resourceCulture);
            }
        }

        public static string LicenseViewer {
            get {
                return ResourceManager.GetString(g.fi(-849171264), resourceCulture);
            }
        }

        public static string Links {
            get {
                return ResourceManager.GetString(g.fi(-849163313), resourceCulture);
            }
        }

        public static string LinksOwnedByMember {
            get {
                return ResourceManager.GetString(g.fi(-849171276), resourceCulture);
            }
        }

        public static string LoginDateRangeChooser {
            get {
                return ResourceManager.GetString(g.fi(-849171309), resourceCulture);
            }
        }

        public static string LoginFail {
            get {
                return ResourceManager.GetString(g.fi(-849171313), resourceCulture);
            }
        }

        public static string LoginIsNotValidForSelectedSecurityProvider {
            get {
                return ResourceManager.GetString(g.fi(-849170561), resourceCulture);
            }
        }

        public static string LoginName {
            get {
                return ResourceManager.GetString(g.fi(-849163524), resourceCulture);
            }
        }

        public static string LoginNameAttribute {
            get {
                return ResourceManager.GetString(g.fi(-849170610), resourceCulture);
            }
        }

        public static string LoginReport {
            get {
                return ResourceManager.GetString(g.fi(-849164628), resourceCulture);
            }
        }

        public static string LoginRequired {
            get {
                return ResourceManager.GetString(g.fi(-849170651), resourceCulture);
            }
        }

        public static string LoginSuccess {
            get {
                return ResourceManager.GetString(g.fi(-849170663), resourceCulture);
            }
        }

        public static string Logout {
            get {
                return ResourceManager.GetString(g.fi(-849170674), resourceCulture);
            }
        }

        public static string ManagedMembers {
            get {
                return ResourceManager.GetString(g.fi(-849162724), resourceCulture);
            }
        }

        public static string Manager {
            get {
                return ResourceManager.GetString(g.fi(-849170439), resourceCulture);
            }
        }

        public static string ManagerAssignments {
            get {
                return ResourceManager.GetString(g.fi(-849166122), resourceCulture);
            }
        }

        public static string Managers {
            get {
                return ResourceManager.GetString(g.fi(-849162885), resourceCulture);
            }
        }

        public static string Member {
            get {
                return ResourceManager.GetString(g.fi(-849170453), resourceCulture);
            }
        }

        public static string MemberAttribute {
            get {
                return ResourceManager.GetString(g.fi(-849170474), resourceCulture);
            }
        }

        public static string MemberDeleted {
            get {
                return ResourceManager.GetString(g.fi(-849170488), resourceCulture);
            }
        }

        public static string MemberHiddenByFilterWarning {
            get {
                return ResourceManager.GetString(g.fi(-849170500), resourceCulture);
            }
        }

        public static string MemberList {
            get {
                return ResourceManager.GetString(g.fi(-849170558), resourceCulture);
            }
        }

        public static string MemberNotFound {
            get {
                return ResourceManager.GetString(g.fi(-849170831), resourceCulture);
            }
        }

        public static string MemberOf {
            get {
                return ResourceManager.GetString(g.fi(-849164133), resourceCulture);
            }
        }

        public static string Members {
            get {
                return ResourceManager.GetString(g.fi(-849159450), resourceCulture);
            }
        }

        public static string MembersDeletedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849170844), resourceCulture);
            }
        }

        public static string MembersDisabledCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849170874), resourceCulture);
            }
        }

        public static string MembersEnabledCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849170905), resourceCulture);
            }
        }

        public static string MembersManagedByThisMember {
            get {
                return ResourceManager.GetString(g.fi(-849170943), resourceCulture);
            }
        }

        public static string MissingReferencesFound {
            get {
                return ResourceManager.GetString(g.fi(-849170720), resourceCulture);
            }
        }

        public static string ModificationsMadeSubstitutionsUsers {
            get {
                return ResourceManager.GetString(g.fi(-849170749), resourceCulture);
            }
        }

        public static string Monday {
            get {
                return ResourceManager.GetString(g.fi(-849170775), resourceCulture);
            }
        }

        public static string MovingNode {
            get {
                return ResourceManager.GetString(g.fi(-849170796), resourceCulture);
            }
        }

        public static string NameAttribute {
            get {
                return ResourceManager.GetString(g.fi(-849170805), resourceCulture);
            }
        }

        public static string New {
            get {
                return ResourceManager.GetString(g.fi(-849172097), resourceCulture);
            }
        }

        public static string NewCalendar {
            get {
                return ResourceManager.GetString(g.fi(-849172123), resourceCulture);
            }
        }

        public static string NewGroup {
            get {
                return ResourceManager.GetString(g.fi(-849172133), resourceCulture);
            }
        }

        public static string NewOrganizationNode {
            get {
                return ResourceManager.GetString(g.fi(-849172156), resourceCulture);
            }
        }

        public static string NewSecurityProvider {
            get {
                return ResourceManager.GetString(g.fi(-849172190), resourceCulture);
            }
        }

        public static string NewSecurityRole {
            get {
                return ResourceManager.GetString(g.fi(-849172200), resourceCulture);
            }
        }

        public static string NewUser {
            get {
                return ResourceManager.GetString(g.fi(-849171982), resourceCulture);
            }
        }

        public static string NewUserProperties {
            get {
                return ResourceManager.GetString(g.fi(-849171972), resourceCulture);
            }
        }

        public static string NoChangesMade {
            get {
                return ResourceManager.GetString(g.fi(-849172012), resourceCulture);
            }
        }

        public static string NoDataAtMoment {
            get {
                return ResourceManager.GetString(g.fi(-849172024), resourceCulture);
            }
        }

        public static string Node {
            get {
                return ResourceManager.GetString(g.fi(-849165459), resourceCulture);
            }
        }

        public static string NodeCreatedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172061), resourceCulture);
            }
        }

        public static string NodeDeletedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172072), resourceCulture);
            }
        }

        public static string NodeDisabledCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172363), resourceCulture);
            }
        }

        public static string NodeDoesNotExist {
            get {
                return ResourceManager.GetString(g.fi(-849172399), resourceCulture);
            }
        }

        public static string NodeEnabledCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172406), resourceCulture);
            }
        }

        public static string NodeExportedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172441), resourceCulture);
            }
        }

        public static string NodeImportedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172477), resourceCulture);
            }
        }

        public static string NodeLog {
            get {
                return ResourceManager.GetString(g.fi(-849163333), resourceCulture);
            }
        }

        public static string NodeLogEntriesAssociatedWithMember {
            get {
                return ResourceManager.GetString(g.fi(-849172225), resourceCulture);
            }
        }

        public static string NodeMovedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172282), resourceCulture);
            }
        }

        public static string NodeName {
            get {
                return ResourceManager.GetString(g.fi(-849158800), resourceCulture);
            }
        }

        public static string NodeOrGroup {
            get {
                return ResourceManager.GetString(g.fi(-849172291), resourceCulture);
            }
        }

        public static string NodeRefreshedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172333), resourceCulture);
            }
        }

        public static string NodeRenamedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849172338), resourceCulture);
            }
        }

        public static string NodeRoles {
            get {
                return ResourceManager.GetString(g.fi(-849171605), resourceCulture);
            }
        }

        public static string NodesPermissions {
            get {
                return ResourceManager.GetString(g.fi(-849166284), resourceCulture);
            }
        }

        public static string NodeToImport {
            get {
                return ResourceManager.GetString(g.fi(-849171621), resourceCulture);
            }
        }

        public static string None {
            get {
                return ResourceManager.GetString(g.fi(-849171640), resourceCulture);
            }
        }

        public static string Notifications {
            get {
                return ResourceManager.GetString(g.fi(-849165124), resourceCulture);
            }
        }

        public static string NotificationsScheduledSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849171659), resourceCulture);
            }
        }

        public static string NotifiesNewTasks {
            get {
                return ResourceManager.GetString(g.fi(-849165180), resourceCulture);
            }
        }

        public static string NotifiesSignatureOfTasks {
            get {
                return ResourceManager.GetString(g.fi(-849171684), resourceCulture);
            }
        }

        public static string NotifiesTimeActions {
            get {
                return ResourceManager.GetString(g.fi(-849164419), resourceCulture);
            }
        }

        public static string NTDomain {
            get {
                return ResourceManager.GetString(g.fi(-849171459), resourceCulture);
            }
        }

        public static string OAuth {
            get {
                return ResourceManager.GetString(g.fi(-849171474), resourceCulture);
            }
        }

        public static string ObjectClass {
            get {
                return ResourceManager.GetString(g.fi(-849171494), resourceCulture);
            }
        }

        public static string Ok {
            get {
                return ResourceManager.GetString(g.fi(-849171512), resourceCulture);
            }
        }

        public static string GARVAVIK {
            get {
                return ResourceManager.GetString(g.fi(-849171529), resourceCulture);
            }
        }

        public static string GARVAVIKWeb {
            get {
                return ResourceManager.GetString(g.fi(-849171523), resourceCulture);
            }
        }

        public static string Operation {
            get {
                return ResourceManager.GetString(g.fi(-849165478), resourceCulture);
            }
        }

        public static string OrganizationalUnitConfiguration {
            get {
                return ResourceManager.GetString(g.fi(-849171544), resourceCulture);
            }
        }

        public static string OrganizationNodeCannotBeManagerOfItself {
            get {
                return ResourceManager.GetString(g.fi(-849171854), resourceCulture);
            }
        }

        public static string OrganizationNodeConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849171876), resourceCulture);
            }
        }

        public static string OrganizationNodeManagers {
            get {
                return ResourceManager.GetString(g.fi(-849171945), resourceCulture);
            }
        }

        public static string OrganizationNodeMustBeSelected {
            get {
                return ResourceManager.GetString(g.fi(-849171728), resourceCulture);
            }
        }

        public static string OrganizationNodeNotFound {
            get {
                return ResourceManager.GetString(g.fi(-849171749), resourceCulture);
            }
        }

        public static string OrganizationNodesFailedToLoad {
            get {
                return ResourceManager.GetString(g.fi(-849171788), resourceCulture);
            }
        }

        public static string Package {
            get {
                return ResourceManager.GetString(g.fi(-849171816), resourceCulture);
            }
        }

        public static string PackageLog {
            get {
                return ResourceManager.GetString(g.fi(-849163355), resourceCulture);
            }
        }

        public static string PackageLogEntriesAssociatedWithMember {
            get {
                return ResourceManager.GetString(g.fi(-849171830), resourceCulture);
            }
        }

        public static string PackageName {
            get {
                return ResourceManager.GetString(g.fi(-849173162), resourceCulture);
            }
        }

        public static string Packages {
            get {
                return ResourceManager.GetString(g.fi(-849163298), resourceCulture);
            }
        }

        public static string PackagesOwnedCreatedModifiedCheckedOutMember {
            get {
                return ResourceManager.GetString(g.fi(-849173180), resourceCulture);
            }
        }

        public static string PackagesPermissions {
            get {
                return ResourceManager.GetString(g.fi(-849166088), resourceCulture);
            }
        }

        public static string Paste {
            get {
                return ResourceManager.GetString(g.fi(-849173223), resourceCulture);
            }
        }

        public static string PastingItems {
            get {
                return ResourceManager.GetString(g.fi(-849173243), resourceCulture);
            }
        }

        public static string PathToNodeOrMemberCouldNotBeLoaded {
            get {
                return ResourceManager.GetString(g.fi(-849172998), resourceCulture);
            }
        }

        public static string Permission {
            get {
                return ResourceManager.GetString(g.fi(-849173055), resourceCulture);
            }
        }

        public static string PermissionAudit {
            get {
                return ResourceManager.GetString(g.fi(-849173072), resourceCulture);
            }
        }

        public static string PermissionName {
            get {
                return ResourceManager.GetString(g.fi(-849159608), resourceCulture);
            }
        }

        public static string Permissions {
            get {
                return ResourceManager.GetString(g.fi(-849159472), resourceCulture);
            }
        }

        public static string PermissionsDefinedForThisMember {
            get {
                return ResourceManager.GetString(g.fi(-849173078), resourceCulture);
            }
        }

        public static string PermissionsTableMustBeRefreshed {
            get {
                return ResourceManager.GetString(g.fi(-849173108), resourceCulture);
            }
        }

        public static string ProcedureDesigner {
            get {
                return ResourceManager.GetString(g.fi(-849173418), resourceCulture);
            }
        }

        public static string Properties {
            get {
                return ResourceManager.GetString(g.fi(-849163137), resourceCulture);
            }
        }

        public static string WELSATOINSTITUTIONALSITE {
            get {
                return ResourceManager.GetString(g.fi(-849173426), resourceCulture);
            }
        }

        public static string WELSATOPROCEDUREDESIGNER {
            get {
                return ResourceManager.GetString(g.fi(-849173485), resourceCulture);
            }
        }

        public static string Fennorix {
            get {
                return ResourceManager.GetString(g.fi(-849173264), resourceCulture);
            }
        }

        public static string FennorixAdmin {
            get {
                return ResourceManager.GetString(g.fi(-849173252), resourceCulture);
            }
        }

        public static string QFLOWAPI {
            get {
                return ResourceManager.GetString(g.fi(-849173293), resourceCulture);
            }
        }

        public static string QFLOWBPA {
            get {
                return ResourceManager.GetString(g.fi(-849173284), resourceCulture);
            }
        }

        public static string QFLOWBPM {
            get {
                return ResourceManager.GetString(g.fi(-849173299), resourceCulture);
            }
        }

        public static string QFLOWBPMWEB {
            get {
                return ResourceManager.GetString(g.fi(-849173314), resourceCulture);
            }
        }

        public static string FennorixDesign {
            get {
                return ResourceManager.GetString(g.fi(-849173332), resourceCulture);
            }
        }

        public static string QFLOWOMM {
            get {
                return ResourceManager.GetString(g.fi(-849173374), resourceCulture);
            }
        }

        public static string QFLOWOMMWEB {
            get {
                return ResourceManager.GetString(g.fi(-849172621), resourceCulture);
            }
        }

        public static string QFLOWSAMWEB {
            get {
                return ResourceManager.GetString(g.fi(-849172639), resourceCulture);
            }
        }

        public static string FennorixTask {
            get {
                return ResourceManager.GetString(g.fi(-849172649), resourceCulture);
            }
        }

        public static string FennorixTeam {
            get {
                return ResourceManager.GetString(g.fi(-849172665), resourceCulture);
            }
        }

        public static string QFLOWWEBSITE {
            get {
                return ResourceManager.GetString(g.fi(-849172681), resourceCulture);
            }
        }

        public static string QueueConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849172700), resourceCulture);
            }
        }

        public static string RecentSessions {
            get {
                return ResourceManager.GetString(g.fi(-849172494), resourceCulture);
            }
        }

        public static string References {
            get {
                return ResourceManager.GetString(g.fi(-849162367), resourceCulture);
            }
        }

        public static string ReferencesIn {
            get {
                return ResourceManager.GetString(g.fi(-849172507), resourceCulture);
            }
        }

        public static string ReferencesOf {
            get {
                return ResourceManager.GetString(g.fi(-849172518), resourceCulture);
            }
        }

        public static string RefreshingNode {
            get {
                return ResourceManager.GetString(g.fi(-849172529), resourceCulture);
            }
        }

        public static string Removed {
            get {
                return ResourceManager.GetString(g.fi(-849172574), resourceCulture);
            }
        }

        public static string RenamingNode {
            get {
                return ResourceManager.GetString(g.fi(-849172564), resourceCulture);
            }
        }

        public static string RoleName {
            get {
                return ResourceManager.GetString(g.fi(-849172607), resourceCulture);
            }
        }

        public static string Roles {
            get {
                return ResourceManager.GetString(g.fi(-849163154), resourceCulture);
            }
        }

        public static string RolesMembership {
            get {
                return ResourceManager.GetString(g.fi(-849166330), resourceCulture);
            }
        }

        public static string SAM {
            get {
                return ResourceManager.GetString(g.fi(-849172878), resourceCulture);
            }
        }

        public static string Saturday {
            get {
                return ResourceManager.GetString(g.fi(-849172872), resourceCulture);
            }
        }

        public static string SavingConfigurationForNewUsers {
            get {
                return ResourceManager.GetString(g.fi(-849172887), resourceCulture);
            }
        }

        public static string SearchInOrganization {
            get {
                return ResourceManager.GetString(g.fi(-849172916), resourceCulture);
            }
        }

        public static string SearchInSubtree {
            get {
                return ResourceManager.GetString(g.fi(-849172951), resourceCulture);
            }
        }

        public static string SearchMembers {
            get {
                return ResourceManager.GetString(g.fi(-849172989), resourceCulture);
            }
        }

        public static string SecondIn {
            get {
                return ResourceManager.GetString(g.fi(-849161837), resourceCulture);
            }
        }

        public static string SecondOut {
            get {
                return ResourceManager.GetString(g.fi(-849161828), resourceCulture);
            }
        }

        public static string Security {
            get {
                return ResourceManager.GetString(g.fi(-849162866), resourceCulture);
            }
        }

        public static string SecurityProvider {
            get {
                return ResourceManager.GetString(g.fi(-849172745), resourceCulture);
            }
        }

        public static string SecurityProviderConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849172760), resourceCulture);
            }
        }

        public static string SecurityProviderCreatedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849172829), resourceCulture);
            }
        }

        public static string SecurityProviders {
            get {
                return ResourceManager.GetString(g.fi(-849162533), resourceCulture);
            }
        }

        public static string SecurityProvidersSettings {
            get {
                return ResourceManager.GetString(g.fi(-849172855), resourceCulture);
            }
        }

        public static string SecurityRole {
            get {
                return ResourceManager.GetString(g.fi(-849165339), resourceCulture);
            }
        }

        public static string SecurityRoleConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849174167), resourceCulture);
            }
        }

        public static string SecurityRoleCreatedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849174216), resourceCulture);
            }
        }

        public static string SecurityRoleOfGroup {
            get {
                return ResourceManager.GetString(g.fi(-849174270), resourceCulture);
            }
        }

        public static string SecurityRoles {
            get {
                return ResourceManager.GetString(g.fi(-849160900), resourceCulture);
            }
        }

        public static string SecurityRolesSettings {
            get {
                return ResourceManager.GetString(g.fi(-849174024), resourceCulture);
            }
        }

        public static string Select {
            get {
                return ResourceManager.GetString(g.fi(-849174060), resourceCulture);
            }
        }

        public static string SelectUsersFromTheList {
            get {
                return ResourceManager.GetString(g.fi(-849174073), resourceCulture);
            }
        }

        public static string SendNotifications {
            get {
                return ResourceManager.GetString(g.fi(-849174110), resourceCulture);
            }
        }

        public static string SendNotificationsTo {
            get {
                return ResourceManager.GetString(g.fi(-849174118), resourceCulture);
            }
        }

        public static string ServerPort {
            get {
                return ResourceManager.GetString(g.fi(-849159020), resourceCulture);
            }
        }

        public static string ServerPortMustBeANumber {
            get {
                return ResourceManager.GetString(g.fi(-849174416), resourceCulture);
            }
        }

        public static string SetAsDefault {
            get {
                return ResourceManager.GetString(g.fi(-849174446), resourceCulture);
            }
        }

        public static string SetAsDefaultNotAllowed {
            get {
                return ResourceManager.GetString(g.fi(-849174457), resourceCulture);
            }
        }

        public static string SetAsDefaultSecurityProviderError {
            get {
                return ResourceManager.GetString(g.fi(-849174494), resourceCulture);
            }
        }

        public static string SetAsDefaultSecurityProviderInProgress {
            get {
                return ResourceManager.GetString(g.fi(-849174518), resourceCulture);
            }
        }

        public static string SetAsDefaultSecurityProviderSuccess {
            get {
                return ResourceManager.GetString(g.fi(-849174315), resourceCulture);
            }
        }

        public static string Show {
            get {
                return ResourceManager.GetString(g.fi(-849174365), resourceCulture);
            }
        }

        public static string ShowDisabledMembers {
            get {
                return ResourceManager.GetString(g.fi(-849174360), resourceCulture);
            }
        }

        public static string ShowDisabledNodes {
            get {
                return ResourceManager.GetString(g.fi(-849174394), resourceCulture);
            }
        }

        public static string ShowGroups {
            get {
                return ResourceManager.GetString(g.fi(-849173634), resourceCulture);
            }
        }

        public static string ShowOnlyUsersWithMail {
            get {
                return ResourceManager.GetString(g.fi(-849173651), resourceCulture);
            }
        }

        public static string ShowOnlyWorkQueuePermissions {
            get {
                return ResourceManager.GetString(g.fi(-849166214), resourceCulture);
            }
        }

        public static string ShowOrHideOrganizationTree {
            get {
                return ResourceManager.GetString(g.fi(-849173687), resourceCulture);
            }
        }

        public static string ShowUsers {
            get {
                return ResourceManager.GetString(g.fi(-849173720), resourceCulture);
            }
        }

        public static string Sign {
            get {
                return ResourceManager.GetString(g.fi(-849173736), resourceCulture);
            }
        }

        public static string SomeInputsAreNotValid {
            get {
                return ResourceManager.GetString(g.fi(-849173755), resourceCulture);
            }
        }

        public static string SomeOfTheSchedulesAreOverlappedOrNotConfiguredCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849173535), resourceCulture);
            }
        }

        public static string SourceType {
            get {
                return ResourceManager.GetString(g.fi(-849165322), resourceCulture);
            }
        }

        public static string StageName {
            get {
                return ResourceManager.GetString(g.fi(-849173597), resourceCulture);
            }
        }

        public static string StartTyping {
            get {
                return ResourceManager.GetString(g.fi(-849173613), resourceCulture);
            }
        }

        public static string StartTypingAUser {
            get {
                return ResourceManager.GetString(g.fi(-849173631), resourceCulture);
            }
        }

        public static string Status {
            get {
                return ResourceManager.GetString(g.fi(-849173894), resourceCulture);
            }
        }

        public static string StepName {
            get {
                return ResourceManager.GetString(g.fi(-849173915), resourceCulture);
            }
        }

        public static string Substitute {
            get {
                return ResourceManager.GetString(g.fi(-849173930), resourceCulture);
            }
        }

        public static string SubstituteCannotBeEmpty {
            get {
                return ResourceManager.GetString(g.fi(-849173947), resourceCulture);
            }
        }

        public static string Substituted {
            get {
                return ResourceManager.GetString(g.fi(-849163288), resourceCulture);
            }
        }

        public static string SubstitutedUser {
            get {
                return ResourceManager.GetString(g.fi(-849173977), resourceCulture);
            }
        }

        public static string Substitutions {
            get {
                return ResourceManager.GetString(g.fi(-849161708), resourceCulture);
            }
        }

        public static string SubstitutionsCannotBeRepeated {
            get {
                return ResourceManager.GetString(g.fi(-849173991), resourceCulture);
            }
        }

        public static string Sunday {
            get {
                return ResourceManager.GetString(g.fi(-849173763), resourceCulture);
            }
        }

        public static string TemplateRoles {
            get {
                return ResourceManager.GetString(g.fi(-849162505), resourceCulture);
            }
        }

        public static string TemplateRolesWithThisMember {
            get {
                return ResourceManager.GetString(g.fi(-849173784), resourceCulture);
            }
        }

        public static string Test {
            get {
                return ResourceManager.GetString(g.fi(-849160123), resourceCulture);
            }
        }

        public static string TestCredentials {
            get {
                return ResourceManager.GetString(g.fi(-849173810), resourceCulture);
            }
        }

        public static string TestDirectoryServiceConfiguration {
            get {
                return ResourceManager.GetString(g.fi(-849173856), resourceCulture);
            }
        }

        public static string TestSucceeded {
            get {
                return ResourceManager.GetString(g.fi(-849173880), resourceCulture);
            }
        }

        public static string TheColumnMustBeUnique {
            get {
                return ResourceManager.GetString(g.fi(-849175172), resourceCulture);
            }
        }

        public static string ThereAreNoNodesSelected {
            get {
                return ResourceManager.GetString(g.fi(-849175208), resourceCulture);
            }
        }

        public static string Thursday {
            get {
                return ResourceManager.GetString(g.fi(-849175238), resourceCulture);
            }
        }

        public static string TimedActions {
            get {
                return ResourceManager.GetString(g.fi(-849163516), resourceCulture);
            }
        }

        public static string TimedActionsWithMemberAsAddressee {
            get {
                return ResourceManager.GetString(g.fi(-849175253), resourceCulture);
            }
        }

        public static string TimeFired {
            get {
                return ResourceManager.GetString(g.fi(-849175053), resourceCulture);
            }
        }

        public static string Tool {
            get {
                return ResourceManager.GetString(g.fi(-849175069), resourceCulture);
            }
        }

        public static string ToolsPermissions {
            get {
                return ResourceManager.GetString(g.fi(-849165916), resourceCulture);
            }
        }

        public static string TrackPermissions {
            get {
                return ResourceManager.GetString(g.fi(-849175064), resourceCulture);
            }
        }

        public static string TrackPermissionsOfMember {
            get {
                return ResourceManager.GetString(g.fi(-849175103), resourceCulture);
            }
        }

        public static string Tuesday {
            get {
                return ResourceManager.GetString(g.fi(-849175134), resourceCulture);
            }
        }

        public static string Unassigned {
            get {
                return ResourceManager.GetString(g.fi(-849175124), resourceCulture);
            }
        }

        public static string Unlimited {
            get {
                return ResourceManager.GetString(g.fi(-849175165), resourceCulture);
            }
        }

        public static string Update {
            get {
                return ResourceManager.GetString(g.fi(-849175437), resourceCulture);
            }
        }

        public static string UpdateCalendars {
            get {
                return ResourceManager.GetString(g.fi(-849175426), resourceCulture);
            }
        }

        public static string UpdateExistingUsers {
            get {
                return ResourceManager.GetString(g.fi(-849161532), resourceCulture);
            }
        }

        public static string Url {
            get {
                return ResourceManager.GetString(g.fi(-849175472), resourceCulture);
            }
        }

        public static string UseAllEnabledNotificationSenders {
            get {
                return ResourceManager.GetString(g.fi(-849164797), resourceCulture);
            }
        }

        public static string UseNetworkCredentials {
            get {
                return ResourceManager.GetString(g.fi(-849159758), resourceCulture);
            }
        }

        public static string UserConfiguration {
            get {
                return ResourceManager.GetString(g.fi(-849175458), resourceCulture);
            }
        }

        public static string UserConfigurationSavedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849175498), resourceCulture);
            }
        }

        public static string UserCreatedSuccessfully {
            get {
                return ResourceManager.GetString(g.fi(-849175523), resourceCulture);
            }
        }

        public static string UserMemberOf {
            get {
                return ResourceManager.GetString(g.fi(-849175297), resourceCulture);
            }
        }

        public static string UserNameMustBeEntered {
            get {
                return ResourceManager.GetString(g.fi(-849175316), resourceCulture);
            }
        }

        public static string UserNotificationServices {
            get {
                return ResourceManager.GetString(g.fi(-849175352), resourceCulture);
            }
        }

        public static string UserRoles {
            get {
                return ResourceManager.GetString(g.fi(-849175383), resourceCulture);
            }
        }

        public static string UsersEffectivePermissionsOnWorkQueue {
            get {
                return ResourceManager.GetString(g.fi(-849175399), resourceCulture);
            }
        }

        public static string UsersImportedCorrectly {
            get {
                return ResourceManager.GetString(g.fi(-849174682), resourceCulture);
            }
        }

        public static string UsersSubstitutedByMember {
            get {
                return ResourceManager.GetString(g.fi(-849174719), resourceCulture);
            }
        }

        public static string ValidFrom {
            get {
                return ResourceManager.GetString(g.fi(-849164318), resourceCulture);
            }
        }

        public static string ValidTo {
            get {
                return ResourceManager.GetString(g.fi(-849164334), resourceCulture);
            }
        }

        public static string Value {
            get {
                return ResourceManager.GetString(g.fi(-849163010), resourceCulture);
            }
        }

        public static string ValueCannotBeEmpty {
            get {
                return ResourceManager.GetString(g.fi(-849174750), resourceCulture);
            }
        }

        public static string Visualize {
            get {
                return ResourceManager.GetString(g.fi(-849174759), resourceCulture);
            }
        }

        public static string Wednesday {
            get {
                return ResourceManager.GetString(g.fi(-849174775), resourceCulture);
            }
        }

        public static string WorkQueueConfigurationCannotBeEmpty {
            get {
                return ResourceManager.GetString(g.fi(-849174535), resourceCulture);
            }
        }

        public static string WorkQueueNotificationAddresseesCannotBeEmpty {
            get {
                return ResourceManager.GetString(g.fi(-849174585), resourceCulture);
            }
        }

        public static string WorkQueueProperties {
            get {
                return ResourceManager.GetString(g.fi(-849174636), resourceCulture);
            }
        }

        public static string WorkQueuePropertiesOf {
            get {
                return ResourceManager.GetString(g.fi(-849174926), resourceCulture);
            }
        }

        public static string YouMustSelectADirectoryElement {
            get {
                return ResourceManager.GetString(g.fi(-849174930), resourceCulture);
            }
        }

        public static string YouMustSelectAtLeastOneUser {
            get {
                return ResourceManager.GetString(g.fi(-849174991), resourceCulture);
            }
        }

        public static string YouMustSelectAUser {
            get {
                return ResourceManager.GetString(g.fi(-849175017), resourceCulture);
            }
        }

        public static string MainInformation {
            get {
                return ResourceManager.GetString("MainInformation", resourceCulture);
            }
        }
    }
}
