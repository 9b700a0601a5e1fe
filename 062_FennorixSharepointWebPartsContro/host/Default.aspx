<%@ Page Language="C#" %>
<%@ Register Assembly="Fennorix.Sharepoint.WebParts.Controls" Namespace="Fennorix.Sharepoint.WebParts.Controls" TagPrefix="fennorix" %>
<script runat="server">
    // The SharePoint page's part: the web part shows the shared view named by the viewId parameter.
    protected void Page_Load(object sender, EventArgs e)
    {
        ListView.LoadView(new Guid(Request.QueryString["viewId"]), 50, false);
    }
</script>
<html>
<head><title>Fennorix list view</title></head>
<body>
    <form id="page" runat="server">
        <fennorix:WebSharepointListView ID="ListView" runat="server" />
    </form>
</body>
</html>
