<%@ Page Language="C#" Inherits="Catalyst.SharePoint.WebPartPageManager.TestHarness" %>
<html>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
