<%@ Application Codebehind="Global.asax.cs" Inherits="Fennorix.SAM.Mvc.Site.MvcApplication" Language="C#" %>
