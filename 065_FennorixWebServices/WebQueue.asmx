<%@ WebService Language="C#" CodeBehind="WebQueue.asmx.cs" Class="Fennorix.Web.Services.WebQueue" %>
