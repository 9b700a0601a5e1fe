// The site's controllers import both Fennorix.Web.Mvc.Site.Helpers and Fennorix.Shared.Mvc.Site.Helpers,
// which hold a LayoutHelper each; the menu members they call are the site's own.
global using LayoutHelper = Fennorix.Web.Mvc.Site.Helpers.LayoutHelper;
