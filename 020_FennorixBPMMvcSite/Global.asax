<%@ Application Codebehind="Global.asax.cs" Inherits="Fennorix.BPM.Mvc.Site.MvcApplication" Language="C#" %>
