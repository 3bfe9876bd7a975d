<%@ Control Language="C#" Inherits="Catalyst.SharePoint.WebPartPageManager.ZoneHider" %>
<input type="hidden" id="hidFakeAnchor" runat="server" />
<asp:Literal ID="litError" runat="server" />
