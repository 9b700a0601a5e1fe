/*
 * Maps a user's theme name and menu link types to values the site layout uses: skin classes, CSS
 * bundle paths, favicons, browser bar colors, localized menu labels, relative URLs and icons. The
 * theme methods are string switches that fall back to the blue variant, so an unrecognized, null
 * or differently cased theme renders as blue. GetSystemPackageLinkTypeOptions builds one option
 * per PackageLinkType value from GetMenuItemName, IsHiddenPackageLinkTypeOption and
 * GetPackageLinkTypeDefaultIcon. Icons are looked up through GetIconCssClassByName against a JSON
 * icon list in resources. The remaining methods read the current theme from the Fennorix session
 * and pick TawkTo chat settings from web.config app settings by theme and UI culture.
 */
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Site.Properties;
using TimeZoneConverter;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Configuration;
using System.Web.Mvc;
using Fennorix.Mvc.SessionManagement;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.Web.Mvc.SessionManagement;
using Newtonsoft.Json;

namespace Fennorix.Web.Mvc.Site.Helpers
{
    public static class LayoutHelper
    {
        /// <summary>
        /// Fallback CSS class that GetIconCssClassByName returns when no icon name is given or the
        /// name is not in the icon list.
        /// </summary>
        private static readonly string DefaultIconCssClass = "fa fa-circle";

        #region Themes

        /// <summary>
        /// Getter for Body Skin classes.
        /// </summary>
        /// <param name="theme">Selected theme.</param>
        /// <returns>Skin Class to be applied</returns>
        public static string GetSkinClass(string theme)
        {
            // Matching is exact and case-sensitive, so "Red" or null falls to the default branch
            // and yields "skin-blue". The other theme methods use the same set of theme names, so
            // a new theme has to be added to each of them.
            switch (theme)
            {
                case "black":
                    return "skin-black";
                case "black-light":
                    return "skin-black-light";
                case "red":
                    return "skin-red";
                case "red-light":
                    return "skin-red-light";
                case "green":
                    return "skin-green";
                case "green-light":
                    return "skin-green-light";
                case "yellow":
                    return "skin-yellow";
                case "yellow-light":
                    return "skin-yellow-light";
                case "purple":
                    return "skin-purple";
                case "purple-light":
                    return "skin-purple-light";
                case "blue-light":
                    return "skin-blue-light";
                case "blue":
                default:
                    return "skin-blue";
            }
        }

        /// <summary>
        /// Get Bundle path for site CSS by theme.
        /// </summary>
        /// <param name="theme">Selected theme.</param>
        /// <returns>Bundle path.</returns>
        public static string GetStyleBundlePathForTheme(string theme)
        {
            // Get Theme
            switch (theme)
            {
                // Each theme maps to its own bundle, with the hyphen dropped from light variants
                // ("red-light" gives "siteLayoutCSS_redlight"). These paths must match the
                // registered bundle names or the stylesheet will not resolve.
                case "black":
                    return "~/Bundles/siteLayoutCSS_black";
                case "black-light":
                    return "~/Bundles/siteLayoutCSS_blacklight";
                case "red":
                    return "~/Bundles/siteLayoutCSS_red";
                case "red-light":
                    return "~/Bundles/siteLayoutCSS_redlight";
                case "green":
                    return "~/Bundles/siteLayoutCSS_green";
                case "green-light":
                    return "~/Bundles/siteLayoutCSS_greenlight";
                case "yellow":
                    return "~/Bundles/siteLayoutCSS_yellow";
                case "yellow-light":
                    return "~/Bundles/siteLayoutCSS_yellowlight";
                case "purple":
                    return "~/Bundles/siteLayoutCSS_purple";
                case "purple-light":
                    return "~/Bundles/siteLayoutCSS_purplelight";
                case "blue-light":
                    return "~/Bundles/siteLayoutCSS_bluelight";
                case "blue":
                default:
                    return "~/Bundles/siteLayoutCSS_blue";
            }
        }

        /// <summary>
        /// Get the website favicon path.
        /// </summary>
        /// <param name="theme">Selected theme.</param>
        /// <returns>Favicon path.</returns>
        public static string GetFaviconForTheme(string theme)
        {
            // Unlike the skin and bundle methods, the dark and light variants of a color share one
            // icon, so "red" and "red-light" both return the red light favicon.
            switch (theme)
            {
                case "black":
                case "black-light":
                    return "~/favicon/favicon_black_light.ico";
                case "red":
                case "red-light":
                    return "~/favicon/favicon_red_light.ico";
                case "green":
                case "green-light":
                    return "~/favicon/favicon_green_light.ico";
                case "yellow":
                case "yellow-light":
                    return "~/favicon/favicon_yellow_light.ico";
                case "purple":
                case "purple-light":
                    return "~/favicon/favicon_purple_light.ico";
                case "blue-light":
                case "blue":
                default:
                    return "~/favicon/favicon_blue_light.ico";
            }
        }

        /// <summary>
        /// Get the theme color to be set on browser's top bar.
        /// </summary>
        /// <param name="theme">Selected theme.</param>
        /// <returns>theme color.</returns>
        public static string GetThemeColor(string theme)
        {
            // Returns a hex color string for each color family, with both variants of a family
            // sharing the same value; unknown themes get the blue value.
            switch (theme)
            {
                case "black":
                case "black-light":
                    return "#262626";
                case "red":
                case "red-light":
                    return "#dd4b39";
                case "green":
                case "green-light":
                    return "#00a65a";
                case "yellow":
                case "yellow-light":
                    return "#f39c12";
                case "purple":
                case "purple-light":
                    return "#62549a";
                case "blue-light":
                case "blue":
                default:
                    return "#3c8dbc";
            }
        }
        #endregion Themes

        /// <summary>
        /// Get menu item Name for view including localization check
        /// </summary>
        /// <param name="type">Menu item type</param>
        public static string GetMenuItemName(PackageLinkType type)
        {
            // Holds a resource key rather than display text, and the key is taken with nameof so a
            // renamed resource property breaks the build. The localized lookup happens once, after
            // the switch.
            string resourceName = string.Empty;

            switch (type)
            {
                case PackageLinkType.FlowTemplate:
                    resourceName = nameof(Resources.StartFlow);
                    break;

                case PackageLinkType.SystemDashboard:
                    resourceName = nameof(Resources.MainDashboard);
                    break;

                case PackageLinkType.FlowsOverview:
                    resourceName = nameof(Resources.Flows);
                    break;

                case PackageLinkType.TasksOverview:
                    resourceName = nameof(Resources.Tasks);
                    break;

                case PackageLinkType.NotificationsOverview:
                    resourceName = nameof(Resources.Notifications);
                    break;

                case PackageLinkType.Views:
                    resourceName = nameof(Resources.Views);
                    break;

                case PackageLinkType.Charts:
                    resourceName = nameof(Resources.Charts);
                    break;

                case PackageLinkType.Dashboards:
                    resourceName = nameof(Resources.Dashboards);
                    break;

                case PackageLinkType.MyFlows:
                    resourceName = nameof(Resources.MyFlows);
                    break;

                case PackageLinkType.MyNotifications:
                    resourceName = nameof(Resources.MyNotifications);
                    break;

                case PackageLinkType.MyTasks:
                    resourceName = nameof(Resources.MyTasks);
                    break;

                case PackageLinkType.TasksRespondedByMe:
                    resourceName = nameof(Resources.TasksRespondedByMe);
                    break;

                case PackageLinkType.WorkQueues:
                    resourceName = nameof(Resources.WorkQueues);
                    break;

                case PackageLinkType.Indicators:
                    resourceName = nameof(Resources.Indicators);
                    break;

                case PackageLinkType.Links:
                    resourceName = nameof(Resources.Links);
                    break;

                case PackageLinkType.MyLinks:
                    resourceName = nameof(Resources.MyLinks);
                    break;

                default:
                    // For types without their own case, such as NotSelected or Group, the enum
                    // member name itself becomes the resource key. Such a type gets a label only
                    // if a resource has exactly that name.
                    resourceName = type.ToString();
                    break;
            }

            if (string.IsNullOrEmpty(resourceName))
            {
                return string.Empty;
            }

            // Looks up the text for the current UI culture. ResourceManager.GetString returns null
            // when no resource has the key, so callers can receive null as well as an empty
            // string.
            return Resources.ResourceManager.GetString(resourceName);
        }

        /// <summary>
        /// Get menu item url
        /// </summary>
        /// <param name="type">Menu item type</param>
        public static string GetMenuItemUrl(PackageLinkType type)
        {
            // Returns paths relative to the application, with no leading slash. Several entries
            // point at fixed view or dashboard ids in the query string, so those records must
            // exist for the link to work.
            switch (type)
            {
                case PackageLinkType.FlowTemplate:
                    return "Flow/TemplateSelect";
                case PackageLinkType.SystemDashboard:
                    return "Dashboard/Display?isPersonal=False&dashboardId=00000000-0000-0000-0000-000000000001";
                case PackageLinkType.FlowsOverview:
                    return "Views/ShowView?isPersonal=False&viewId=00000000-0000-0000-0000-000000000002";
                case PackageLinkType.TasksOverview:
                    return "Views/ShowView?isPersonal=False&viewId=00000000-0000-0000-0000-000000000003";
                case PackageLinkType.NotificationsOverview:
                    return "Views/ShowView?isPersonal=False&viewId=21963a63-fcd3-442b-a1a6-4694265366c9";
                case PackageLinkType.WorkQueues:
                    return "WorkQueue/All";
                case PackageLinkType.Views:
                    return "Views/All";
                case PackageLinkType.Charts:
                    return "Chart";
                case PackageLinkType.Indicators:
                    return "Kpi";
                case PackageLinkType.Dashboards:
                    return "Dashboard";
                case PackageLinkType.MyFlows:
                    return "Views/ShowView?isPersonal=False&viewId=cdc781f9-e7b1-4b2c-be44-617f187e914d";
                case PackageLinkType.MyNotifications:
                    return "Views/ShowView?isPersonal=False&viewId=cb8409e1-d449-4b4e-af9c-bec0d5240d8c";
                case PackageLinkType.MyTasks:
                    return "Views/ShowView?isPersonal=False&viewId=7f04bb9f-b599-4e09-a1e7-66a29027d4b7";
                case PackageLinkType.TasksRespondedByMe:
                    return "Views/ShowView?isPersonal=False&viewId=92F27602-D679-4B35-81D8-433D7550A92D";
                case PackageLinkType.Links:
                case PackageLinkType.Group:
                case PackageLinkType.MyLinks:
                    // Links and MyLinks share the group placeholder, so all three act as menu
                    // containers rather than destinations.
                    return "#0"; //Group does not have a direct URL.
                default:
                    // NotSelected and any type not listed above get an empty string, which callers
                    // must treat as having no link.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets the list of <see cref="PackageLinkTypeOptionModel"/> for preparing package menu items options.
        /// </summary>
        public static List<PackageLinkTypeOptionModel> GetSystemPackageLinkTypeOptions()
        {
            // Builds one option per PackageLinkType member in the order Enum.GetValues returns
            // them, which is ascending underlying value. Hidden types are included and only
            // flagged, not skipped.
            var options = new List<PackageLinkTypeOptionModel>();

            foreach (var packageLinkType in Enum.GetValues(typeof(PackageLinkType)).Cast<PackageLinkType>())
            {
                var type = packageLinkType.ToString();
                // The name can be null for a type whose resource key has no entry (see
                // GetMenuItemName).
                var name = GetMenuItemName(packageLinkType);
                var hidden = IsHiddenPackageLinkTypeOption(packageLinkType);
                // Each call reaches GetIconCssClassByName, so the icon JSON is parsed once for
                // every enum member.
                var icon = GetPackageLinkTypeDefaultIcon(packageLinkType);

                options.Add(new PackageLinkTypeOptionModel(type, name, hidden, icon));
            }

            return options;
        }

        /// <summary>
        /// Gets the icon css class by its name.
        /// </summary>
        public static string GetIconCssClassByName(string iconName)
        {
            if (string.IsNullOrEmpty(iconName))
            {
                return DefaultIconCssClass;
            }
            
            // Parses the whole IconList JSON on every call and takes the first entry whose Name
            // matches exactly, case-sensitively. The default class is returned when nothing
            // matches or the matched CssClass is null. For example, "dashboard" yields that
            // entry's class, while "Dashboard" falls back to "fa fa-circle".
            return JsonConvert.DeserializeObject<List<IconItemModel>>(Fennorix.Web.Mvc.Properties.Resources.IconList)
                .Where(i => i.Name == iconName)
                .FirstOrDefault()?.CssClass ?? DefaultIconCssClass;
        }

        /// <summary>
        /// Gets a value determining if a package link type option should or should no be hidden from options.
        /// </summary>
        /// <param name="type">The package link type</param>
        private static bool IsHiddenPackageLinkTypeOption(PackageLinkType type)
        {
            // The types flagged here are container or placeholder entries: NotSelected has no URL,
            // and Group, Links and MyLinks resolve to "#0" in GetMenuItemUrl.
            switch (type)
            {
                case PackageLinkType.NotSelected:
                case PackageLinkType.Group:
                case PackageLinkType.Links:
                case PackageLinkType.MyLinks:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets the icon associated to a <see cref="PackageLinkType"/>
        /// </summary>
        /// <param name="packageLinkType">The package link type</param>
        private static IconItemBaseModel GetPackageLinkTypeDefaultIcon(PackageLinkType packageLinkType)
        {
            // The names chosen below are keys into the IconList resource, not CSS classes. A name
            // missing from that list quietly becomes the default circle class.
            string name;

            switch (packageLinkType)
            {
                case PackageLinkType.FlowTemplate:
                    name = "arrow-circle-right";
                    break;
                case PackageLinkType.SystemDashboard:
                case PackageLinkType.Dashboards:
                    name = "dashboard";
                    break;
                case PackageLinkType.FlowsOverview:
                case PackageLinkType.MyFlows:
                    name = "flow";
                    break;
                case PackageLinkType.TasksOverview:
                case PackageLinkType.MyTasks:
                    name = "task";
                    break;
                case PackageLinkType.NotificationsOverview:
                case PackageLinkType.MyNotifications:
                    name = "bell-o";
                    break;
                case PackageLinkType.WorkQueues:
                    name = "inbox";
                    break;
                case PackageLinkType.Views:
                    name = "columns";
                    break;
                case PackageLinkType.Charts:
                    name = "bar-chart";
                    break;
                case PackageLinkType.Indicators:
                    name = "tachometer";
                    break;
                case PackageLinkType.Group:
                    name = "folder-o";
                    break;
                case PackageLinkType.Links:
                case PackageLinkType.MyLinks:
                    name = "share-square-o";
                    break;
                case PackageLinkType.TasksRespondedByMe:
                    name = "tasksRespondedByMe";
                    break;

                default:
                    // Covers NotSelected and any unlisted type, and pairs with the "fa fa-circle"
                    // default class.
                    name = "circle";
                    break;
            }

            return new IconItemBaseModel(name, GetIconCssClassByName(name));
        }

        public static bool IsDefaultTheme()
        {
            // Both session-based theme checks need a current session whose SessionInformation is a
            // FennorixSessionBase; otherwise the cast throws InvalidCastException.
            var sessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();

            string selectedTheme = ((FennorixSessionBase)sessionManager.SessionInformation).Theme;

            return selectedTheme == Constants.DEFAULT_THEME_COLOR_NAME;
        }

        public static bool IsChatNewIconOnNegativeColorByTheme()
        {
            var sessionManager = SessionManagerHelper.GetSessionManager<FennorixSessionManager>();

            var selectedTheme = ((FennorixSessionBase)sessionManager.SessionInformation).Theme;

            // True only for the four green and blue theme names; every other theme, including
            // null, gives false.
            return selectedTheme == "green" ||
                selectedTheme == "green-light" ||
                selectedTheme == "blue" ||
                selectedTheme == "blue-light";
        }

        #region TawkTo
        public static bool IsTawkToEnabled()
        {
            // Chat counts as enabled only when at least one of the two default URL settings is
            // non-empty. Per-culture keys on their own do not enable it, because only GetTawkToUrl
            // reads them.
            return (!string.IsNullOrEmpty(WebConfigurationManager.AppSettings["TawkToUrlDefault"]) ||
                    !string.IsNullOrEmpty(WebConfigurationManager.AppSettings["TawkToUrlAltThemeDefault"]));
        }

        public static string GetTawkToUrl()
        {
            // Two-letter ISO language of the current UI culture, for example "es" for es-AR, which
            // is appended directly to the setting key.
            string cultureTwoLetter = System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

            // The default theme and all other themes read separate key families: "TawkToUrl{lang}"
            // and "TawkToUrlAltTheme{lang}".
            if (IsDefaultTheme())
            {
                // With UI culture "es" this reads "TawkToUrles". If that is missing or empty, the
                // "TawkToUrlDefault" value is returned, and that value may itself be null.
                var tawkToUrl = WebConfigurationManager.AppSettings[$"TawkToUrl{cultureTwoLetter}"];

                if (string.IsNullOrEmpty(tawkToUrl))
                {
                    return WebConfigurationManager.AppSettings["TawkToUrlDefault"];
                }

                return tawkToUrl;
            }

            // Non-default themes use the same fallback: "TawkToUrlAltThemees" first, then
            // "TawkToUrlAltThemeDefault".
            var theme = WebConfigurationManager.AppSettings[$"TawkToUrlAltTheme{cultureTwoLetter}"];
            if (string.IsNullOrEmpty(theme))
            {
                return WebConfigurationManager.AppSettings["TawkToUrlAltThemeDefault"];
            }

            return theme;
        }
        #endregion
    }
}
