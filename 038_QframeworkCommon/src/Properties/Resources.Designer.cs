namespace Qframework.Common.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(b.av(942806967), typeof(Resources).Assembly);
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
        
        public static string AccessDenied {
            get {
                return ResourceManager.GetString(b.av(942806914), resourceCulture);
            }
        }
        
        public static string ActiveDirectory {
            get {
                return ResourceManager.GetString(b.av(942806135), resourceCulture);
            }
        }
        
        public static string Actuate {
            get {
                return ResourceManager.GetString(b.av(942806125), resourceCulture);
            }
        }
        
        public static string All {
            get {
                return ResourceManager.GetString(b.av(942806107), resourceCulture);
            }
        }
        
        public static string Allowed {
            get {
                return ResourceManager.GetString(b.av(942806085), resourceCulture);
            }
        }
        
        public static string And {
            get {
                return ResourceManager.GetString(b.av(942806067), resourceCulture);
            }
        }
        
        public static string Ascending {
            get {
                return ResourceManager.GetString(b.av(942806077), resourceCulture);
            }
        }
        
        public static string Avg {
            get {
                return ResourceManager.GetString(b.av(942806061), resourceCulture);
            }
        }
        
        public static string BadUpdateSequence {
            get {
                return ResourceManager.GetString(b.av(942806039), resourceCulture);
            }
        }
        
        public static string Between {
            get {
                return ResourceManager.GetString(b.av(942806031), resourceCulture);
            }
        }
        
        public static string BetweenOperatorNeedsTwoValues {
            get {
                return ResourceManager.GetString(b.av(942806269), resourceCulture);
            }
        }
        
        public static string Boolean {
            get {
                return ResourceManager.GetString(b.av(942806209), resourceCulture);
            }
        }
        
        public static string BotJob {
            get {
                return ResourceManager.GetString(b.av(942806223), resourceCulture);
            }
        }
        
        public static string Bubble {
            get {
                return ResourceManager.GetString(b.av(942806202), resourceCulture);
            }
        }
        
        public static string CannotConvert {
            get {
                return ResourceManager.GetString(b.av(942806185), resourceCulture);
            }
        }
        
        public static string CannotDelete {
            get {
                return ResourceManager.GetString(b.av(942806173), resourceCulture);
            }
        }
        
        public static string Center {
            get {
                return ResourceManager.GetString(b.av(942806158), resourceCulture);
            }
        }
        
        public static string Concatenation {
            get {
                return ResourceManager.GetString(b.av(942806397), resourceCulture);
            }
        }
        
        public static string Contains {
            get {
                return ResourceManager.GetString(b.av(942806353), resourceCulture);
            }
        }
        
        public static string CouldNotImpersonateUser {
            get {
                return ResourceManager.GetString(b.av(942806366), resourceCulture);
            }
        }
        
        public static string Count {
            get {
                return ResourceManager.GetString(b.av(942806332), resourceCulture);
            }
        }
        
        public static string CurrentResponseRequiresAComment {
            get {
                return ResourceManager.GetString(b.av(942806312), resourceCulture);
            }
        }
        
        public static string CurrentUser {
            get {
                return ResourceManager.GetString(b.av(942806286), resourceCulture);
            }
        }
        
        public static string CurrentUserAndManaged {
            get {
                return ResourceManager.GetString(b.av(942806496), resourceCulture);
            }
        }
        
        public static string CurrentUserAndSubstituted {
            get {
                return ResourceManager.GetString(b.av(942806492), resourceCulture);
            }
        }
        
        public static string DateTime {
            get {
                return ResourceManager.GetString(b.av(942806460), resourceCulture);
            }
        }
        
        public static string DaylightTime {
            get {
                return ResourceManager.GetString(b.av(942806445), resourceCulture);
            }
        }
        
        public static string Decimal {
            get {
                return ResourceManager.GetString(b.av(942806430), resourceCulture);
            }
        }
        
        public static string Delegate {
            get {
                return ResourceManager.GetString(b.av(942806412), resourceCulture);
            }
        }
        
        public static string Denied {
            get {
                return ResourceManager.GetString(b.av(942805629), resourceCulture);
            }
        }
        
        public static string Descending {
            get {
                return ResourceManager.GetString(b.av(942805608), resourceCulture);
            }
        }
        
        public static string DirectManager {
            get {
                return ResourceManager.GetString(b.av(942805595), resourceCulture);
            }
        }
        
        public static string Document {
            get {
                return ResourceManager.GetString(b.av(942805583), resourceCulture);
            }
        }
        
        public static string Doughnut2D {
            get {
                return ResourceManager.GetString(b.av(942805564), resourceCulture);
            }
        }
        
        public static string Doughnut3D {
            get {
                return ResourceManager.GetString(b.av(942805551), resourceCulture);
            }
        }
        
        public static string Editable {
            get {
                return ResourceManager.GetString(b.av(942805534), resourceCulture);
            }
        }
        
        public static string EditFlow {
            get {
                return ResourceManager.GetString(b.av(942805519), resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString(b.av(942805756), resourceCulture);
            }
        }
        
        public static string EndsWith {
            get {
                return ResourceManager.GetString(b.av(942805736), resourceCulture);
            }
        }
        
        public static string EqualsOperator {
            get {
                return ResourceManager.GetString(b.av(942816925), resourceCulture);
            }
        }
        
        public static string ExceptionContext {
            get {
                return ResourceManager.GetString(b.av(942815904), resourceCulture);
            }
        }
        
        public static string ExceptionExtraInfo {
            get {
                return ResourceManager.GetString(b.av(942815897), resourceCulture);
            }
        }
        
        public static string ExceptionExtraInfoLine {
            get {
                return ResourceManager.GetString(b.av(942805721), resourceCulture);
            }
        }
        
        public static string ExceptionInner {
            get {
                return ResourceManager.GetString(b.av(942805684), resourceCulture);
            }
        }
        
        public static string ExceptionMessage {
            get {
                return ResourceManager.GetString(b.av(942815947), resourceCulture);
            }
        }
        
        public static string Exchange2007_SP1 {
            get {
                return ResourceManager.GetString(b.av(942805675), resourceCulture);
            }
        }
        
        public static string Exchange2010 {
            get {
                return ResourceManager.GetString(b.av(942805632), resourceCulture);
            }
        }
        
        public static string Exchange2010_SP1 {
            get {
                return ResourceManager.GetString(b.av(942805877), resourceCulture);
            }
        }
        
        public static string Exchange2010_SP2 {
            get {
                return ResourceManager.GetString(b.av(942805866), resourceCulture);
            }
        }
        
        public static string Exchange2013 {
            get {
                return ResourceManager.GetString(b.av(942805827), resourceCulture);
            }
        }
        
        public static string Exchange2013_SP1 {
            get {
                return ResourceManager.GetString(b.av(942805812), resourceCulture);
            }
        }
        
        public static string False {
            get {
                return ResourceManager.GetString(b.av(942805805), resourceCulture);
            }
        }
        
        public static string FlowStatusTitle {
            get {
                return ResourceManager.GetString(b.av(942805785), resourceCulture);
            }
        }
        
        public static string Gauge {
            get {
                return ResourceManager.GetString(b.av(942805775), resourceCulture);
            }
        }
        
        public static string Google_Microsoft {
            get {
                return ResourceManager.GetString(b.av(942806011), resourceCulture);
            }
        }
        
        public static string Greater {
            get {
                return ResourceManager.GetString(b.av(942805968), resourceCulture);
            }
        }
        
        public static string GreaterOrEqual {
            get {
                return ResourceManager.GetString(b.av(942805982), resourceCulture);
            }
        }
        
        public static string Guid {
            get {
                return ResourceManager.GetString(b.av(942805941), resourceCulture);
            }
        }
        
        public static string Hidden {
            get {
                return ResourceManager.GetString(b.av(942805950), resourceCulture);
            }
        }
        
        public static string In {
            get {
                return ResourceManager.GetString(b.av(942805933), resourceCulture);
            }
        }
        
        public static string Input {
            get {
                return ResourceManager.GetString(b.av(942805908), resourceCulture);
            }
        }
        
        public static string InputOutput {
            get {
                return ResourceManager.GetString(b.av(942805888), resourceCulture);
            }
        }
        
        public static string InvalidInput {
            get {
                return ResourceManager.GetString(b.av(942805106), resourceCulture);
            }
        }
        
        public static string Justify {
            get {
                return ResourceManager.GetString(b.av(942805095), resourceCulture);
            }
        }
        
        public static string Ldap {
            get {
                return ResourceManager.GetString(b.av(942805077), resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString(b.av(942805086), resourceCulture);
            }
        }
        
        public static string Length {
            get {
                return ResourceManager.GetString(b.av(942805067), resourceCulture);
            }
        }
        
        public static string Lesser {
            get {
                return ResourceManager.GetString(b.av(942805046), resourceCulture);
            }
        }
        
        public static string LesserOrEqual {
            get {
                return ResourceManager.GetString(b.av(942805029), resourceCulture);
            }
        }
        
        public static string LoginWith {
            get {
                return ResourceManager.GetString(b.av(942805017), resourceCulture);
            }
        }
        
        public static string ManagedBy {
            get {
                return ResourceManager.GetString(b.av(942805001), resourceCulture);
            }
        }
        
        public static string ManagedByCurrentUser {
            get {
                return ResourceManager.GetString(b.av(942805241), resourceCulture);
            }
        }
        
        public static string ManagerOf {
            get {
                return ResourceManager.GetString(b.av(942805202), resourceCulture);
            }
        }
        
        public static string Max {
            get {
                return ResourceManager.GetString(b.av(942805186), resourceCulture);
            }
        }
        
        public static string Min {
            get {
                return ResourceManager.GetString(b.av(942805196), resourceCulture);
            }
        }
        
        public static string Missing {
            get {
                return ResourceManager.GetString(b.av(942805174), resourceCulture);
            }
        }
        
        public static string MSArea {
            get {
                return ResourceManager.GetString(b.av(942805156), resourceCulture);
            }
        }
        
        public static string MSBar2D {
            get {
                return ResourceManager.GetString(b.av(942805139), resourceCulture);
            }
        }
        
        public static string MSBar3D {
            get {
                return ResourceManager.GetString(b.av(942805121), resourceCulture);
            }
        }
        
        public static string MSColumn2D {
            get {
                return ResourceManager.GetString(b.av(942805135), resourceCulture);
            }
        }
        
        public static string MSColumn3D {
            get {
                return ResourceManager.GetString(b.av(942805374), resourceCulture);
            }
        }
        
        public static string MsdtcTransactionError {
            get {
                return ResourceManager.GetString(b.av(942805329), resourceCulture);
            }
        }
        
        public static string MSLine {
            get {
                return ResourceManager.GetString(b.av(942805325), resourceCulture);
            }
        }
        
        public static string MSStackedColumn2D {
            get {
                return ResourceManager.GetString(b.av(942805304), resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString(b.av(942805264), resourceCulture);
            }
        }
        
        public static string Node {
            get {
                return ResourceManager.GetString(b.av(942805275), resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString(b.av(942805252), resourceCulture);
            }
        }
        
        public static string Not {
            get {
                return ResourceManager.GetString(b.av(942805489), resourceCulture);
            }
        }
        
        public static string NotAuthorized {
            get {
                return ResourceManager.GetString(b.av(942805499), resourceCulture);
            }
        }
        
        public static string NotAWsdl {
            get {
                return ResourceManager.GetString(b.av(942805487), resourceCulture);
            }
        }
        
        public static string NotBetween {
            get {
                return ResourceManager.GetString(b.av(942805468), resourceCulture);
            }
        }
        
        public static string NotContains {
            get {
                return ResourceManager.GetString(b.av(942805455), resourceCulture);
            }
        }
        
        public static string NotEndsWith {
            get {
                return ResourceManager.GetString(b.av(942805409), resourceCulture);
            }
        }
        
        public static string NotEquals {
            get {
                return ResourceManager.GetString(b.av(942805395), resourceCulture);
            }
        }
        
        public static string NotIn {
            get {
                return ResourceManager.GetString(b.av(942805379), resourceCulture);
            }
        }
        
        public static string NotSet {
            get {
                return ResourceManager.GetString(b.av(942805391), resourceCulture);
            }
        }
        
        public static string NotStartsWith {
            get {
                return ResourceManager.GetString(b.av(942808698), resourceCulture);
            }
        }
        
        public static string NTDomain {
            get {
                return ResourceManager.GetString(b.av(942808686), resourceCulture);
            }
        }
        
        public static string Number {
            get {
                return ResourceManager.GetString(b.av(942808671), resourceCulture);
            }
        }
        
        public static string OAuth {
            get {
                return ResourceManager.GetString(b.av(942808650), resourceCulture);
            }
        }
        
        public static string ObjectDoNotExist {
            get {
                return ResourceManager.GetString(b.av(942808630), resourceCulture);
            }
        }
        
        public static string ObjectToBytesNonSerializableTypeError {
            get {
                return ResourceManager.GetString(b.av(942808623), resourceCulture);
            }
        }
        
        public static string Or {
            get {
                return ResourceManager.GetString(b.av(942808827), resourceCulture);
            }
        }
        
        public static string Output {
            get {
                return ResourceManager.GetString(b.av(942808802), resourceCulture);
            }
        }
        
        public static string ParameterNotFound {
            get {
                return ResourceManager.GetString(b.av(942808785), resourceCulture);
            }
        }
        
        public static string ParseBoolFormatException {
            get {
                return ResourceManager.GetString(b.av(942808777), resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString(b.av(942808742), resourceCulture);
            }
        }
        
        public static string PersonalViews {
            get {
                return ResourceManager.GetString(b.av(942808727), resourceCulture);
            }
        }
        
        public static string Phone {
            get {
                return ResourceManager.GetString(b.av(942808715), resourceCulture);
            }
        }
        
        public static string Pie2D {
            get {
                return ResourceManager.GetString(b.av(942808951), resourceCulture);
            }
        }
        
        public static string Pie3D {
            get {
                return ResourceManager.GetString(b.av(942808931), resourceCulture);
            }
        }
        
        public static string ReadOnly {
            get {
                return ResourceManager.GetString(b.av(942808943), resourceCulture);
            }
        }
        
        public static string Required {
            get {
                return ResourceManager.GetString(b.av(942808924), resourceCulture);
            }
        }
        
        public static string RespondTask {
            get {
                return ResourceManager.GetString(b.av(942808909), resourceCulture);
            }
        }
        
        public static string RetryExecution {
            get {
                return ResourceManager.GetString(b.av(942808895), resourceCulture);
            }
        }
        
        public static string Right {
            get {
                return ResourceManager.GetString(b.av(942808850), resourceCulture);
            }
        }
        
        public static string RoundRobin {
            get {
                return ResourceManager.GetString(b.av(942808862), resourceCulture);
            }
        }
        
        public static string Scatter {
            get {
                return ResourceManager.GetString(b.av(942809073), resourceCulture);
            }
        }
        
        public static string ScrollArea2D {
            get {
                return ResourceManager.GetString(b.av(942809087), resourceCulture);
            }
        }
        
        public static string ScrollColumn2D {
            get {
                return ResourceManager.GetString(b.av(942809040), resourceCulture);
            }
        }
        
        public static string ScrollLine2D {
            get {
                return ResourceManager.GetString(b.av(942809031), resourceCulture);
            }
        }
        
        public static string ScrollStackedColumn2D {
            get {
                return ResourceManager.GetString(b.av(942809016), resourceCulture);
            }
        }
        
        public static string Semaphore {
            get {
                return ResourceManager.GetString(b.av(942808980), resourceCulture);
            }
        }
        
        public static string ServiceConfigurationNotFound {
            get {
                return ResourceManager.GetString(b.av(942808964), resourceCulture);
            }
        }
        
        public static string SessionExpired {
            get {
                return ResourceManager.GetString(b.av(942808169), resourceCulture);
            }
        }
        
        public static string SharedViews {
            get {
                return ResourceManager.GetString(b.av(942808156), resourceCulture);
            }
        }
        
        public static string Sign {
            get {
                return ResourceManager.GetString(b.av(942808142), resourceCulture);
            }
        }
        
        public static string StackedArea2D {
            get {
                return ResourceManager.GetString(b.av(942808123), resourceCulture);
            }
        }
        
        public static string StackedBar2D {
            get {
                return ResourceManager.GetString(b.av(942808111), resourceCulture);
            }
        }
        
        public static string StackedBar3D {
            get {
                return ResourceManager.GetString(b.av(942808064), resourceCulture);
            }
        }
        
        public static string StackedColumn2D {
            get {
                return ResourceManager.GetString(b.av(942808309), resourceCulture);
            }
        }
        
        public static string StackedColumn3D {
            get {
                return ResourceManager.GetString(b.av(942808299), resourceCulture);
            }
        }
        
        public static string StartFlow {
            get {
                return ResourceManager.GetString(b.av(942808257), resourceCulture);
            }
        }
        
        public static string StartsWith {
            get {
                return ResourceManager.GetString(b.av(942808241), resourceCulture);
            }
        }
        
        public static string StepBack {
            get {
                return ResourceManager.GetString(b.av(942808224), resourceCulture);
            }
        }
        
        public static string StepExecution {
            get {
                return ResourceManager.GetString(b.av(942808209), resourceCulture);
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString(b.av(942808197), resourceCulture);
            }
        }
        
        public static string SubstitutedByCurrentUser {
            get {
                return ResourceManager.GetString(b.av(942808432), resourceCulture);
            }
        }
        
        public static string SubString {
            get {
                return ResourceManager.GetString(b.av(942808401), resourceCulture);
            }
        }
        
        public static string Sum {
            get {
                return ResourceManager.GetString(b.av(942808385), resourceCulture);
            }
        }
        
        public static string systemConfigTemplate {
            get {
                return ResourceManager.GetString(b.av(942808395), resourceCulture);
            }
        }
        
        public static string TechnicalErrorMessage {
            get {
                return ResourceManager.GetString(b.av(942808356), resourceCulture);
            }
        }
        
        public static string TechnicalExceptionErrorMessage {
            get {
                return ResourceManager.GetString(b.av(942808320), resourceCulture);
            }
        }
        
        public static string Thermometer {
            get {
                return ResourceManager.GetString(b.av(942808551), resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString(b.av(942808537), resourceCulture);
            }
        }
        
        public static string Today {
            get {
                return ResourceManager.GetString(b.av(942817011), resourceCulture);
            }
        }
        
        public static string TokenEncryptionPepperNotFound {
            get {
                return ResourceManager.GetString(b.av(942808514), resourceCulture);
            }
        }
        
        public static string True {
            get {
                return ResourceManager.GetString(b.av(942808486), resourceCulture);
            }
        }
        
        public static string TypeNotSupported {
            get {
                return ResourceManager.GetString(b.av(942808467), resourceCulture);
            }
        }
        
        public static string UnableToAccess {
            get {
                return ResourceManager.GetString(b.av(942815799), resourceCulture);
            }
        }
        
        public static string UnhandledException {
            get {
                return ResourceManager.GetString(b.av(942808456), resourceCulture);
            }
        }
        
        public static string Unknown {
            get {
                return ResourceManager.GetString(b.av(942807651), resourceCulture);
            }
        }
        
        public static string UnknownErrorMessageDiscarded {
            get {
                return ResourceManager.GetString(b.av(942807633), resourceCulture);
            }
        }
        
        public static string UpdateEditFlow {
            get {
                return ResourceManager.GetString(b.av(942807602), resourceCulture);
            }
        }
        
        public static string ValueMustBe {
            get {
                return ResourceManager.GetString(b.av(942807593), resourceCulture);
            }
        }
        
        public static string Visualize {
            get {
                return ResourceManager.GetString(b.av(942807579), resourceCulture);
            }
        }
        
        public static string WebProxyFailed {
            get {
                return ResourceManager.GetString(b.av(942807563), resourceCulture);
            }
        }
        
        public static string WithLeastTasks {
            get {
                return ResourceManager.GetString(b.av(942807806), resourceCulture);
            }
        }
        
        public static string WithLeastTasksForTemplate {
            get {
                return ResourceManager.GetString(b.av(942807765), resourceCulture);
            }
        }
        
        public static string WorkQueue {
            get {
                return ResourceManager.GetString(b.av(942807733), resourceCulture);
            }
        }
        
        public static string WrongType {
            get {
                return ResourceManager.GetString(b.av(942807717), resourceCulture);
            }
        }
        
        public static string XmlFileNotSigned {
            get {
                return ResourceManager.GetString(b.av(942807701), resourceCulture);
            }
        }
        
        public static string Yes {
            get {
                return ResourceManager.GetString(b.av(942807690), resourceCulture);
            }
        }
    }
}
