using System;
using System.Web;
using Fennorix.Mvc.Configuration;
using Fennorix.Web.Mvc.Site.ViewModels;

namespace Fennorix.Web.Mvc.Site.Configuration
{
    /// <summary>
    /// Keep tracks of the links defined as favorite by a user.
    /// </summary>
    public class FavoriteLinks
    {
        /// <summary>
        /// Profile keys for user settings
        /// </summary>
        private const string FavoriteLinksProfileKey = @"FavoriteLinks";

        /// <summary>
        /// Get or set the current list of links
        /// </summary>
        public System.Collections.Generic.List<LinkItem> Links { get; set; }



        /// <summary>
        /// Initialize a new instance of FavoriteLinks.
        /// </summary>
        public FavoriteLinks()
        {
            // A new instance always starts with an empty list, never null.
            this.Links = new System.Collections.Generic.List<LinkItem>();
        }

        /// <summary>
        /// Add a favorite link to the current user's links.
        /// </summary>
        /// <remarks>
        /// If Personalization is not enable, this method does nothing.
        /// </remarks>
        /// <param name="link"></param>
        public static void Add(LinkItem link)
        {
            // NOTE: the "urlMVC" property will typically start with  tilde (~) but this
            //       doesn't cause issues in IE, FF or Chrome. Still, check for a tilde
            //       here to make sure all our URLs are uniform when adding to favorites.
            if (link.Url.Substring(0, 2) != "~/")
            {
                // A URL such as "Home/Index" is stored as "~/Home/Index", so every saved favourite
                // has the same app-relative form.
                link.Url = "~/" + link.Url;
            }

            // Only HttpContext.Current is read, so this works only while a request is being
            // handled.
            HttpContext currentContext = HttpContext.Current;
            System.Web.Profile.ProfileBase profile = currentContext.Profile;


            if (Fennorix.Mvc.Configuration.SiteConfigurationSection.GetConfig().EnablePersonalization && profile != null)
            {
                // The profile value is read, changed and written back as a whole, and Save
                // persists it; changing the list without the write-back and Save would not store
                // the new link.
                FavoriteLinks links = (FavoriteLinks)profile[FavoriteLinksProfileKey];
                links.Links.Add(link);
                profile[FavoriteLinksProfileKey] = links;
                profile.Save();
            }
        }

        /// <summary>
        /// Remove a favorite link from the current user's links.
        /// </summary>
        /// <remarks>
        /// If Personalization is not enable, this method does nothing.
        /// </remarks>
        /// <param name="id"></param>
        public static void Remove(Guid id)
        {
            HttpContext currentContext = HttpContext.Current;
            System.Web.Profile.ProfileBase profile = currentContext.Profile;

            if (Fennorix.Mvc.Configuration.SiteConfigurationSection.GetConfig().EnablePersonalization && profile != null)
            {
                FavoriteLinks links = (FavoriteLinks)profile[FavoriteLinksProfileKey];
                // Links are matched by Id alone, and Find returns the first match, so when an Id
                // appears twice only that first entry is removed.
                LinkItem linkToRemove = links.Links.Find(delegate(LinkItem c) { return c.Id == id; });

                if (linkToRemove != null)
                {
                    links.Links.Remove(linkToRemove);
                }

                // The profile is written and saved even when no link matched the Id.
                profile[FavoriteLinksProfileKey] = links;
                profile.Save();
            }
        }

        /// <summary>
        /// Returns the saved links, or an empty list when personalization is off or there is no
        /// profile.
        /// </summary>
        public static System.Collections.Generic.List<LinkItem> GetFavoriteLinks()
        {
            HttpContext currentContext = HttpContext.Current;
            System.Web.Profile.ProfileBase profile = currentContext.Profile;
            Fennorix.Mvc.Configuration.SiteConfigurationSection currentConfig = Fennorix.Mvc.Configuration.SiteConfigurationSection.GetConfig();
            // Starts with an empty list so callers get a list back even when the profile is not
            // read.
            FavoriteLinks links = new FavoriteLinks();

            if (currentConfig.EnablePersonalization && profile != null)
            {
                // The value comes straight from the profile, so the returned list is that stored
                // object.
                links = (FavoriteLinks)profile[FavoriteLinksProfileKey];
            }

            return links.Links;
        }
    }
}
