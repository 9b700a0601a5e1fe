<%@ Application Codebehind="Global.asax.cs" Inherits="Fennorix.Backend.API.WebApiApplication" Language="C#" %>
