<%@ WebService Language="C#" CodeBehind="WebOperations.asmx.cs" Class="Fennorix.Web.Services.WebOperations" %>
