// The site's controllers name the shared JSON and text content types as MimeTypes, and its view models a property's scope as ItemScope.
global using MimeTypes = Qframework.Web.Mvc.ControllersHelper.MimeTypes;
global using ItemScope = Qframework.Common.ItemScope;
