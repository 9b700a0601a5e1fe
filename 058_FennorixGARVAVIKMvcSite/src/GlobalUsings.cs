// The site's controllers name the shared JSON and text content types as MimeTypes.
global using MimeTypes = Qframework.Web.Mvc.ControllersHelper.MimeTypes;
