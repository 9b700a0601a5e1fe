namespace Fennorix.Web.Mvc.Site.Properties {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fennorix.Web.Mvc.Site.Properties.Resources", typeof(Resources).Assembly));

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AnErrorOcurred => ResourceManager.GetString("AnErrorOcurred", resourceCulture);

        public static string AtLeastOneColumnRequired => ResourceManager.GetString("AtLeastOneColumnRequired", resourceCulture);

        public static string AtLeastOneColumnRequiredForTheChart => ResourceManager.GetString("AtLeastOneColumnRequiredForTheChart", resourceCulture);

        public static string AtLeastOneDimensionRequiredForTheChart => ResourceManager.GetString("AtLeastOneDimensionRequiredForTheChart", resourceCulture);

        public static string AtLeastTwoDimensionsRequiredForTheChart => ResourceManager.GetString("AtLeastTwoDimensionsRequiredForTheChart", resourceCulture);

        public static string AttachmentsCouldNotBeAttachedCorreclty => ResourceManager.GetString("AttachmentsCouldNotBeAttachedCorreclty", resourceCulture);

        public static string Charts => ResourceManager.GetString("Charts", resourceCulture);

        public static string CheckTheReCAPTCHABoxToContinue => ResourceManager.GetString("CheckTheReCAPTCHABoxToContinue", resourceCulture);

        public static string Dashboards => ResourceManager.GetString("Dashboards", resourceCulture);

        public static string EditFlow => ResourceManager.GetString("EditFlow", resourceCulture);

        public static string FileFormatError => ResourceManager.GetString("FileFormatError", resourceCulture);

        public static string FileMustHaveContent => ResourceManager.GetString("FileMustHaveContent", resourceCulture);

        public static string FlowActiveTasks => ResourceManager.GetString("FlowActiveTasks", resourceCulture);

        public static string FlowDetails => ResourceManager.GetString("FlowDetails", resourceCulture);

        public static string FlowStarted => ResourceManager.GetString("FlowStarted", resourceCulture);

        public static string Flows => ResourceManager.GetString("Flows", resourceCulture);

        public static string Indicators => ResourceManager.GetString("Indicators", resourceCulture);

        public static string InvalidListRequest => ResourceManager.GetString("InvalidListRequest", resourceCulture);

        public static string ItemsImportedCorrectly => ResourceManager.GetString("ItemsImportedCorrectly", resourceCulture);

        public static string ItsCorrelativeIdIs => ResourceManager.GetString("ItsCorrelativeIdIs", resourceCulture);

        public static string Links => ResourceManager.GetString("Links", resourceCulture);

        public static string MainDashboard => ResourceManager.GetString("MainDashboard", resourceCulture);

        public static string MyFlows => ResourceManager.GetString("MyFlows", resourceCulture);

        public static string MyLinks => ResourceManager.GetString("MyLinks", resourceCulture);

        public static string MyNotifications => ResourceManager.GetString("MyNotifications", resourceCulture);

        public static string MyTasks => ResourceManager.GetString("MyTasks", resourceCulture);

        public static string Name => ResourceManager.GetString("Name", resourceCulture);

        public static string NameRequiredError => ResourceManager.GetString("NameRequiredError", resourceCulture);

        public static string NewChart => ResourceManager.GetString("NewChart", resourceCulture);

        public static string NewDashboard => ResourceManager.GetString("NewDashboard", resourceCulture);

        public static string NewKpi => ResourceManager.GetString("NewKpi", resourceCulture);

        public static string NewView => ResourceManager.GetString("NewView", resourceCulture);

        public static string NewWorkQueueView => ResourceManager.GetString("NewWorkQueueView", resourceCulture);

        public static string CustomizeTheSidebarMenu => ResourceManager.GetString("CustomizeTheSidebarMenu", resourceCulture);

        public static string ManageMyLinks => ResourceManager.GetString("ManageMyLinks", resourceCulture);

        public static string ThisPageAllowsYouToModifyTheSite => ResourceManager.GetString("ThisPageAllowsYouToModifyTheSite", resourceCulture);

        public static string No => ResourceManager.GetString("No", resourceCulture);

        public static string NotAuthorizedToPerformThisAction => ResourceManager.GetString("NotAuthorizedToPerformThisAction", resourceCulture);

        public static string Notifications => ResourceManager.GetString("Notifications", resourceCulture);

        public static string ResponseSent => ResourceManager.GetString("ResponseSent", resourceCulture);

        public static string SelectPackageForChartDescription => ResourceManager.GetString("SelectPackageForChartDescription", resourceCulture);

        public static string SelectPackageForDashboardDescription => ResourceManager.GetString("SelectPackageForDashboardDescription", resourceCulture);

        public static string SelectPackageForKpiDescription => ResourceManager.GetString("SelectPackageForKpiDescription", resourceCulture);

        public static string SelectPackageForViewDescription => ResourceManager.GetString("SelectPackageForViewDescription", resourceCulture);

        public static string SelectPackageForWorkQueueViewDescription => ResourceManager.GetString("SelectPackageForWorkQueueViewDescription", resourceCulture);

        public static string StartFlow => ResourceManager.GetString("StartFlow", resourceCulture);

        public static string SuccessfullDelete => ResourceManager.GetString("SuccessfullDelete", resourceCulture);

        public static string SuccessfullUpload => ResourceManager.GetString("SuccessfullUpload", resourceCulture);

        public static string TaskDetails => ResourceManager.GetString("TaskDetails", resourceCulture);

        public static string Tasks => ResourceManager.GetString("Tasks", resourceCulture);

        public static string TasksRespondedByMe => ResourceManager.GetString("TasksRespondedByMe", resourceCulture);

        public static string TheTemplateDoesNotExistOrHasNotBeenPublishedYet => ResourceManager.GetString("TheTemplateDoesNotExistOrHasNotBeenPublishedYet", resourceCulture);

        public static string TooMuchDimensionsForThisChartType => ResourceManager.GetString("TooMuchDimensionsForThisChartType", resourceCulture);

        public static string TuIDSignatureErrorMessage => ResourceManager.GetString("TuIDSignatureErrorMessage", resourceCulture);

        public static string TuIDSignatureErrorTitle => ResourceManager.GetString("TuIDSignatureErrorTitle", resourceCulture);

        public static string TuIDSignatureSuccessMessage => ResourceManager.GetString("TuIDSignatureSuccessMessage", resourceCulture);

        public static string TuIDSignatureSuccessTitle => ResourceManager.GetString("TuIDSignatureSuccessTitle", resourceCulture);

        public static string ViewFlow => ResourceManager.GetString("ViewFlow", resourceCulture);

        public static string Views => ResourceManager.GetString("Views", resourceCulture);

        public static string WorkQueues => ResourceManager.GetString("WorkQueues", resourceCulture);

        public static string Yes => ResourceManager.GetString("Yes", resourceCulture);

        public static string YouCannotAccessHere => ResourceManager.GetString("YouCannotAccessHere", resourceCulture);

        public static string YouCannotUploadSoLargeFiles => ResourceManager.GetString("YouCannotUploadSoLargeFiles", resourceCulture);

        public static string YouHaveAnsweredItCorrectly => ResourceManager.GetString("YouHaveAnsweredItCorrectly", resourceCulture);

        public static string YouHaveEditedTheFlowCorrectly => ResourceManager.GetString("YouHaveEditedTheFlowCorrectly", resourceCulture);

        public static string YouHaveRespondedXToTaskY => ResourceManager.GetString("YouHaveRespondedXToTaskY", resourceCulture);

        public static string YouHaveStartedTheFlowCorrectly => ResourceManager.GetString("YouHaveStartedTheFlowCorrectly", resourceCulture);

        public static string YouMustSelectTheChartMeasure => ResourceManager.GetString("YouMustSelectTheChartMeasure", resourceCulture);

        public static string YourTimeToAccessTaskExpiredMustAuthenticateAgain => ResourceManager.GetString("YourTimeToAccessTaskExpiredMustAuthenticateAgain", resourceCulture);

        public static string ActionType => ResourceManager.GetString("ActionType", resourceCulture);

        public static string ExpiredLinkRequestAnother => ResourceManager.GetString("ExpiredLinkRequestAnother", resourceCulture);

        public static string InitialValue => ResourceManager.GetString("InitialValue", resourceCulture);

        public static string ModifiedBy => ResourceManager.GetString("ModifiedBy", resourceCulture);

        public static string UnathorizedMessageDetails => ResourceManager.GetString("UnathorizedMessageDetails", resourceCulture);

        public static string WebFormsAreNotSupportedForGuests => ResourceManager.GetString("WebFormsAreNotSupportedForGuests", resourceCulture);

        public static string YouHaveDelegatedCorrectly => ResourceManager.GetString("YouHaveDelegatedCorrectly", resourceCulture);
    }
}
