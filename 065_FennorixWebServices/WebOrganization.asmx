<%@ WebService Language="C#" CodeBehind="WebOrganization.asmx.cs" Class="Fennorix.Web.Services.WebOrganization" %>
