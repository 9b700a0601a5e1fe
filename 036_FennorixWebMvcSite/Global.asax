<%@ Application Codebehind="Global.asax.cs" Inherits="Fennorix.Web.Mvc.Site.MvcApplication" Language="C#" %>
