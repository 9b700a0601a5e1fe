<%@ Application Codebehind="Global.asax.cs" Inherits="Fennorix.GARVAVIK.Mvc.Site.MvcApplication" Language="C#" %>
