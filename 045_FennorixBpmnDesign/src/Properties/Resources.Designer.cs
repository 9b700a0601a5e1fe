namespace Fennorix.Bpmn.Design.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Fennorix.Bpmn.Design.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string Activities {
            get {
                return ResourceManager.GetString("Activities", resourceCulture);
            }
        }
        
        public static string ArtifactLocation {
            get {
                return ResourceManager.GetString("ArtifactLocation", resourceCulture);
            }
        }
        
        public static string ArtifactSize {
            get {
                return ResourceManager.GetString("ArtifactSize", resourceCulture);
            }
        }
        
        public static string Artifacts {
            get {
                return ResourceManager.GetString("Artifacts", resourceCulture);
            }
        }
        
        public static string AsyncServiceTask {
            get {
                return ResourceManager.GetString("AsyncServiceTask", resourceCulture);
            }
        }
        
        public static string AsyncServiceTaskDescription {
            get {
                return ResourceManager.GetString("AsyncServiceTaskDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap AsyncServiceTaskLarge {
            get {
                object obj = ResourceManager.GetObject("AsyncServiceTaskLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap AsyncServiceTaskSmall {
            get {
                object obj = ResourceManager.GetObject("AsyncServiceTaskSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string BothGatewayBehaviorNotSupported {
            get {
                return ResourceManager.GetString("BothGatewayBehaviorNotSupported", resourceCulture);
            }
        }
        
        public static string CallActivity {
            get {
                return ResourceManager.GetString("CallActivity", resourceCulture);
            }
        }
        
        public static string CallActivityDescription {
            get {
                return ResourceManager.GetString("CallActivityDescription", resourceCulture);
            }
        }
        
        public static string CallActivityHasTooManyConnections {
            get {
                return ResourceManager.GetString("CallActivityHasTooManyConnections", resourceCulture);
            }
        }
        
        public static string CallActivityMissingConnections {
            get {
                return ResourceManager.GetString("CallActivityMissingConnections", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CallActivitySmall {
            get {
                object obj = ResourceManager.GetObject("CallActivitySmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string CallActivityTemplateNotConfigured {
            get {
                return ResourceManager.GetString("CallActivityTemplateNotConfigured", resourceCulture);
            }
        }
        
        public static string CatchEventInvalidSignal {
            get {
                return ResourceManager.GetString("CatchEventInvalidSignal", resourceCulture);
            }
        }
        
        public static string CatchSignalIntermediateEvent {
            get {
                return ResourceManager.GetString("CatchSignalIntermediateEvent", resourceCulture);
            }
        }
        
        public static string CatchSignalIntermediateEventDescription {
            get {
                return ResourceManager.GetString("CatchSignalIntermediateEventDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap CatchSignalIntermediateEventLarge {
            get {
                object obj = ResourceManager.GetObject("CatchSignalIntermediateEventLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap CatchSignalIntermediateEventSmall {
            get {
                object obj = ResourceManager.GetObject("CatchSignalIntermediateEventSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string DataObjectReference {
            get {
                return ResourceManager.GetString("DataObjectReference", resourceCulture);
            }
        }
        
        public static string DataObjectReferenceDescription {
            get {
                return ResourceManager.GetString("DataObjectReferenceDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap DataObjectSmall {
            get {
                object obj = ResourceManager.GetObject("DataObjectSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string DataStoreReference {
            get {
                return ResourceManager.GetString("DataStoreReference", resourceCulture);
            }
        }
        
        public static string DataStoreReferenceDescription {
            get {
                return ResourceManager.GetString("DataStoreReferenceDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap DataStoreSmall {
            get {
                object obj = ResourceManager.GetObject("DataStoreSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string DefaultConnectionNotAllowed {
            get {
                return ResourceManager.GetString("DefaultConnectionNotAllowed", resourceCulture);
            }
        }
        
        public static string EmptyConditionNotAllowed {
            get {
                return ResourceManager.GetString("EmptyConditionNotAllowed", resourceCulture);
            }
        }
        
        public static string EndEvent {
            get {
                return ResourceManager.GetString("EndEvent", resourceCulture);
            }
        }
        
        public static string EndEventDescription {
            get {
                return ResourceManager.GetString("EndEventDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap EndEventLarge {
            get {
                object obj = ResourceManager.GetObject("EndEventLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string EndEventRequiresInputConnection {
            get {
                return ResourceManager.GetString("EndEventRequiresInputConnection", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap EndEventSmall {
            get {
                object obj = ResourceManager.GetObject("EndEventSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string EventHasTooManyConnections {
            get {
                return ResourceManager.GetString("EventHasTooManyConnections", resourceCulture);
            }
        }
        
        public static string EventMissingConnections {
            get {
                return ResourceManager.GetString("EventMissingConnections", resourceCulture);
            }
        }
        
        public static string EventNotConfigured {
            get {
                return ResourceManager.GetString("EventNotConfigured", resourceCulture);
            }
        }
        
        public static string Events {
            get {
                return ResourceManager.GetString("Events", resourceCulture);
            }
        }
        
        public static string ExclusiveGateway {
            get {
                return ResourceManager.GetString("ExclusiveGateway", resourceCulture);
            }
        }
        
        public static string ExclusiveGatewayDescription {
            get {
                return ResourceManager.GetString("ExclusiveGatewayDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ExclusiveGatewayLarge {
            get {
                object obj = ResourceManager.GetObject("ExclusiveGatewayLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ExclusiveGatewaySmall {
            get {
                object obj = ResourceManager.GetObject("ExclusiveGatewaySmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Expand {
            get {
                return ResourceManager.GetString("Expand", resourceCulture);
            }
        }
        
        public static string FormulaTask {
            get {
                return ResourceManager.GetString("FormulaTask", resourceCulture);
            }
        }
        
        public static string FormulaTaskDescription {
            get {
                return ResourceManager.GetString("FormulaTaskDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap FormulaTaskLarge {
            get {
                object obj = ResourceManager.GetObject("FormulaTaskLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap FormulaTaskSmall {
            get {
                object obj = ResourceManager.GetObject("FormulaTaskSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string GatewayMissingConnections {
            get {
                return ResourceManager.GetString("GatewayMissingConnections", resourceCulture);
            }
        }
        
        public static string Gateways {
            get {
                return ResourceManager.GetString("Gateways", resourceCulture);
            }
        }
        
        public static string Group {
            get {
                return ResourceManager.GetString("Group", resourceCulture);
            }
        }
        
        public static string GroupDescription {
            get {
                return ResourceManager.GetString("GroupDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap GroupSmall {
            get {
                object obj = ResourceManager.GetObject("GroupSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string GroupTitleDescription {
            get {
                return ResourceManager.GetString("GroupTitleDescription", resourceCulture);
            }
        }
        
        public static string InclusiveGateway {
            get {
                return ResourceManager.GetString("InclusiveGateway", resourceCulture);
            }
        }
        
        public static string InclusiveGatewayDescription {
            get {
                return ResourceManager.GetString("InclusiveGatewayDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap InclusiveGatewayLarge {
            get {
                object obj = ResourceManager.GetObject("InclusiveGatewayLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap InclusiveGatewaySmall {
            get {
                object obj = ResourceManager.GetObject("InclusiveGatewaySmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string IntermediateEvent {
            get {
                return ResourceManager.GetString("IntermediateEvent", resourceCulture);
            }
        }
        
        public static string IntermediateEventDescription {
            get {
                return ResourceManager.GetString("IntermediateEventDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap IntermediateEventLarge {
            get {
                object obj = ResourceManager.GetObject("IntermediateEventLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap IntermediateEventSmall {
            get {
                object obj = ResourceManager.GetObject("IntermediateEventSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string MailTask {
            get {
                return ResourceManager.GetString("MailTask", resourceCulture);
            }
        }
        
        public static string MailTaskDescription {
            get {
                return ResourceManager.GetString("MailTaskDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap MailTaskLarge {
            get {
                object obj = ResourceManager.GetObject("MailTaskLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap MailTaskSmall {
            get {
                object obj = ResourceManager.GetObject("MailTaskSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string NoErrorConnection {
            get {
                return ResourceManager.GetString("NoErrorConnection", resourceCulture);
            }
        }
        
        public static string NoTimeOutConnection {
            get {
                return ResourceManager.GetString("NoTimeOutConnection", resourceCulture);
            }
        }
        
        public static string ParallelGateway {
            get {
                return ResourceManager.GetString("ParallelGateway", resourceCulture);
            }
        }
        
        public static string ParallelGatewayDescription {
            get {
                return ResourceManager.GetString("ParallelGatewayDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ParallelGatewayLarge {
            get {
                object obj = ResourceManager.GetObject("ParallelGatewayLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ParallelGatewaySmall {
            get {
                object obj = ResourceManager.GetObject("ParallelGatewaySmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ScriptTask {
            get {
                return ResourceManager.GetString("ScriptTask", resourceCulture);
            }
        }
        
        public static string ScriptTaskDescription {
            get {
                return ResourceManager.GetString("ScriptTaskDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ScriptTaskLarge {
            get {
                object obj = ResourceManager.GetObject("ScriptTaskLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ScriptTaskSmall {
            get {
                object obj = ResourceManager.GetObject("ScriptTaskSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ServiceTask {
            get {
                return ResourceManager.GetString("ServiceTask", resourceCulture);
            }
        }
        
        public static string ServiceTaskDescription {
            get {
                return ResourceManager.GetString("ServiceTaskDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ServiceTaskLarge {
            get {
                object obj = ResourceManager.GetObject("ServiceTaskLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ServiceTaskSmall {
            get {
                object obj = ResourceManager.GetObject("ServiceTaskSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StartEvent {
            get {
                return ResourceManager.GetString("StartEvent", resourceCulture);
            }
        }
        
        public static string StartEventDescription {
            get {
                return ResourceManager.GetString("StartEventDescription", resourceCulture);
            }
        }
        
        public static string StartEventHasTooManyOutputConnections {
            get {
                return ResourceManager.GetString("StartEventHasTooManyOutputConnections", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap StartEventLarge {
            get {
                object obj = ResourceManager.GetObject("StartEventLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StartEventRequiresOutputConnection {
            get {
                return ResourceManager.GetString("StartEventRequiresOutputConnection", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap StartEventSmall {
            get {
                object obj = ResourceManager.GetObject("StartEventSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string StepMutHaveAtLeastOneFinalResponse {
            get {
                return ResourceManager.GetString("StepMutHaveAtLeastOneFinalResponse", resourceCulture);
            }
        }
        
        public static string SubProcess {
            get {
                return ResourceManager.GetString("SubProcess", resourceCulture);
            }
        }
        
        public static string SubProcessCannotBeEmpty {
            get {
                return ResourceManager.GetString("SubProcessCannotBeEmpty", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap SubProcessCollapse {
            get {
                object obj = ResourceManager.GetObject("SubProcessCollapse", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string SubProcessDescription {
            get {
                return ResourceManager.GetString("SubProcessDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap SubProcessExpand {
            get {
                object obj = ResourceManager.GetObject("SubProcessExpand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string SubProcessHasTooManyConnections {
            get {
                return ResourceManager.GetString("SubProcessHasTooManyConnections", resourceCulture);
            }
        }
        
        public static string SubProcessMissingConnections {
            get {
                return ResourceManager.GetString("SubProcessMissingConnections", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap SubProcessSmall {
            get {
                object obj = ResourceManager.GetObject("SubProcessSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TaskDoesNotDefineTimeOutAction {
            get {
                return ResourceManager.GetString("TaskDoesNotDefineTimeOutAction", resourceCulture);
            }
        }
        
        public static string TaskDoesNotDefineTimeOutConnection {
            get {
                return ResourceManager.GetString("TaskDoesNotDefineTimeOutConnection", resourceCulture);
            }
        }
        
        public static string TaskHasTooManyConnections {
            get {
                return ResourceManager.GetString("TaskHasTooManyConnections", resourceCulture);
            }
        }
        
        public static string TaskMissingConnections {
            get {
                return ResourceManager.GetString("TaskMissingConnections", resourceCulture);
            }
        }
        
        public static string TaskNotConfigured {
            get {
                return ResourceManager.GetString("TaskNotConfigured", resourceCulture);
            }
        }
        
        public static string TerminateEndEvent {
            get {
                return ResourceManager.GetString("TerminateEndEvent", resourceCulture);
            }
        }
        
        public static string TerminateEndEventDescription {
            get {
                return ResourceManager.GetString("TerminateEndEventDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap TerminateEndEventLarge {
            get {
                object obj = ResourceManager.GetObject("TerminateEndEventLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TerminateEndEventSmall {
            get {
                object obj = ResourceManager.GetObject("TerminateEndEventSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TextAnnotation {
            get {
                return ResourceManager.GetString("TextAnnotation", resourceCulture);
            }
        }
        
        public static string TextAnnotationDescription {
            get {
                return ResourceManager.GetString("TextAnnotationDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap TextAnnotationSmall {
            get {
                object obj = ResourceManager.GetObject("TextAnnotationSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string ThrowSignalIntermediateEvent {
            get {
                return ResourceManager.GetString("ThrowSignalIntermediateEvent", resourceCulture);
            }
        }
        
        public static string ThrowSignalIntermediateEventDescription {
            get {
                return ResourceManager.GetString("ThrowSignalIntermediateEventDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap ThrowSignalIntermediateEventLarge {
            get {
                object obj = ResourceManager.GetObject("ThrowSignalIntermediateEventLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap ThrowSignalIntermediateEventSmall {
            get {
                object obj = ResourceManager.GetObject("ThrowSignalIntermediateEventSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string TimerIntermediateEvent {
            get {
                return ResourceManager.GetString("TimerIntermediateEvent", resourceCulture);
            }
        }
        
        public static string TimerIntermediateEventDescription {
            get {
                return ResourceManager.GetString("TimerIntermediateEventDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap TimerIntermediateEventLarge {
            get {
                object obj = ResourceManager.GetObject("TimerIntermediateEventLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap TimerIntermediateEventSmall {
            get {
                object obj = ResourceManager.GetObject("TimerIntermediateEventSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string Title {
            get {
                return ResourceManager.GetString("Title", resourceCulture);
            }
        }
        
        public static string TooManyDefaultConnections {
            get {
                return ResourceManager.GetString("TooManyDefaultConnections", resourceCulture);
            }
        }
        
        public static string TooManyDefaultConnectors {
            get {
                return ResourceManager.GetString("TooManyDefaultConnectors", resourceCulture);
            }
        }
        
        public static string TooManyErrorConnections {
            get {
                return ResourceManager.GetString("TooManyErrorConnections", resourceCulture);
            }
        }
        
        public static string TooManyErrorConnectors {
            get {
                return ResourceManager.GetString("TooManyErrorConnectors", resourceCulture);
            }
        }
        
        public static string TooManyTimeOutConnections {
            get {
                return ResourceManager.GetString("TooManyTimeOutConnections", resourceCulture);
            }
        }
        
        public static string TooManyTimeOutConnectors {
            get {
                return ResourceManager.GetString("TooManyTimeOutConnectors", resourceCulture);
            }
        }
        
        public static string UserNotificationTask {
            get {
                return ResourceManager.GetString("UserNotificationTask", resourceCulture);
            }
        }
        
        public static string UserNotificationTaskDescription {
            get {
                return ResourceManager.GetString("UserNotificationTaskDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap UserNotificationTaskLarge {
            get {
                object obj = ResourceManager.GetObject("UserNotificationTaskLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap UserNotificationTaskSmall {
            get {
                object obj = ResourceManager.GetObject("UserNotificationTaskSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static string UserTask {
            get {
                return ResourceManager.GetString("UserTask", resourceCulture);
            }
        }
        
        public static string UserTaskDescription {
            get {
                return ResourceManager.GetString("UserTaskDescription", resourceCulture);
            }
        }
        
        public static System.Drawing.Bitmap UserTaskLarge {
            get {
                object obj = ResourceManager.GetObject("UserTaskLarge", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        public static System.Drawing.Bitmap UserTaskSmall {
            get {
                object obj = ResourceManager.GetObject("UserTaskSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
