using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Fennorix.Web.Mvc.Site.Configuration
{
    /// <summary>
    /// Manage the current user's preferred "Home page" setting.
    /// </summary>
    public class HomePageInfo
    {

        /// <summary>
        /// Profile keys for user settings
        /// </summary>
        private const string HomePageProfileKey = @"StartPage";
        /// <summary>
        /// Profile key for the flag that records whether the sidebar is shown collapsed.
        /// </summary>
        private const string CollapsedSidebarPreferenceKey = @"CollapsedSidebar";


        /// <summary>
        /// App-relative URL of the chosen start page; GetDefaultPageUrl returns it as is.
        /// </summary>
        public string UrlMVC { get; set; }


        /// <summary>
        /// Set the user's preferred home page.
        /// </summary>
        /// <param name="pageInfo">The desired home page</param>
        public static void SetDefaultPage(HomePageInfo pageInfo)
        {
            ProfileBase profile = HttpContext.Current.Profile;

            if (FennorixSiteConfigurationSection.GetFennorixConfig().EnablePersonalization && profile != null)
            {
                        // The whole HomePageInfo object is stored under the StartPage key,
                        // replacing any earlier choice.
                        profile[HomePageProfileKey] = pageInfo;
                        profile.Save();
            }
        }

        /// <summary>
        /// Get the user's currently configured home page.
        /// </summary>
        /// <returns></returns>
        public static HomePageInfo GetDefaultPage()
        {
            // Stays null when personalization is off or there is no profile, so callers must
            // expect null.
            HomePageInfo homePage = null;
            if (FennorixSiteConfigurationSection.GetFennorixConfig().EnablePersonalization && HttpContext.Current.Profile != null)
            {
                homePage = (HomePageInfo)HttpContext.Current.Profile.GetPropertyValue(HomePageProfileKey);
            }

            return homePage;
        }

        /// <summary>
        /// Get the URL to the user's desired home page.
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultPageUrl()
        {
            string url = null;
            FennorixSiteConfigurationSection currentConfig = FennorixSiteConfigurationSection.GetFennorixConfig();
            string defaultUrl = currentConfig.DefaultHomepageUrl;

            // A saved page is used only when personalization is on and a profile exists.
            if (currentConfig.EnablePersonalization && UserIsLoggedIn())
            {
                HomePageInfo homePage = (HomePageInfo)HttpContext.Current.Profile[HomePageProfileKey];
                if (homePage != null)
                {
                    url = GetPageUrl(homePage);
                }
            }

            // If the user has no default page defined, use the configured default
            if (string.IsNullOrEmpty(url))
            {
                url = defaultUrl;
            }

            return url;
        }

        public static bool GetCollapsedSidebarPreference()
        {
            bool collapsed = false;
            if (FennorixSiteConfigurationSection.GetFennorixConfig().EnablePersonalization && HttpContext.Current.Profile != null)
            {
                object preferenceObj = HttpContext.Current.Profile[CollapsedSidebarPreferenceKey];
                // A missing profile value is read as not collapsed rather than causing a failed
                // cast.
                collapsed = (preferenceObj != null) && (bool)preferenceObj;
            }

            return collapsed;
        }

        public static void SetCollapsedSidebarPreference(bool collapsed)
        {
            ProfileBase profile = HttpContext.Current.Profile;

            if (FennorixSiteConfigurationSection.GetFennorixConfig().EnablePersonalization && profile != null)
            {
                profile[CollapsedSidebarPreferenceKey] = collapsed;
                profile.Save();
            }
        }



        private static string GetPageUrl(HomePageInfo homePage)
        {
            return homePage.UrlMVC;

        }

        /// <summary>
        /// Returns True if the current user is authenticated.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// Because Fennorix is currently only used with HTML UI, authenticated means
        /// authenticated against a login provider. Otherwise, the Profile property is null
        /// because the user is anonymous.
        /// </remarks>
        private static bool UserIsLoggedIn()
        {
            // Being logged in is judged only by whether the request has a profile.
            return (HttpContext.Current.Profile != null) ? true : false;
        }
    }
}
