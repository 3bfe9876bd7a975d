<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="ZoneHider" Src="~/src/ZoneHider.ascx" %>
<form runat="server">
    <WebPartPages:SPWebPartManager ID="Manager" runat="server" />
    <WebPartPages:WebPartZone ID="Left" runat="server"><ZoneTemplate>
        <asp:Label ID="LeftText" runat="server" Text="Left" />
        <uc:ZoneHider ID="Hider" runat="server" />
    </ZoneTemplate></WebPartPages:WebPartZone>
    <WebPartPages:WebPartZone ID="Right" runat="server"><ZoneTemplate>
        <asp:Label ID="RightText" runat="server" Text="Right" />
        <asp:Label ID="MoreText" runat="server" Text="More" />
    </ZoneTemplate></WebPartPages:WebPartZone>
</form>
