namespace Fennorix.Web.Mvc.Properties {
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
            resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager("Fennorix.Web.Mvc.Properties.Resources", typeof(Resources).Assembly));

        public static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AnErrorOccurredReCAPTCHAService => ResourceManager.GetString("AnErrorOccurredReCAPTCHAService", resourceCulture);

        public static string ChartFlowTracking => ResourceManager.GetString("ChartFlowTracking", resourceCulture);

        public static string ChartFlowTrackingByStage => ResourceManager.GetString("ChartFlowTrackingByStage", resourceCulture);

        public static string InvalidTaskResponse => ResourceManager.GetString("InvalidTaskResponse", resourceCulture);

        public static string IconList => ResourceManager.GetString("IconList", resourceCulture);

        public static string InvalidRecaptchaToken => ResourceManager.GetString("InvalidRecaptchaToken", resourceCulture);

        public static string LapsedTime => ResourceManager.GetString("LapsedTime", resourceCulture);

        public static string RecaptchaTokenValidationError => ResourceManager.GetString("RecaptchaTokenValidationError", resourceCulture);

        public static string RemainingTime => ResourceManager.GetString("RemainingTime", resourceCulture);

        public static string Stage => ResourceManager.GetString("Stage", resourceCulture);

        public static string TotalStageTime => ResourceManager.GetString("TotalStageTime", resourceCulture);

        public static string TotalTimeByStage => ResourceManager.GetString("TotalTimeByStage", resourceCulture);
    }
}
