<%@ WebService Language="C#" CodeBehind="WebLists.asmx.cs" Class="Fennorix.Web.Services.WebLists" %>
