<%@ Page Language="C#" %>
<form runat="server">
    <WebPartPages:SPWebPartManager ID="Manager" runat="server" />
    <WebPartPages:WebPartZone ID="Left" runat="server"><ZoneTemplate>
        <wp:ZoneExpander ID="Expander" runat="server" />
        <asp:Label ID="LeftText" runat="server" Text="Left" />
    </ZoneTemplate></WebPartPages:WebPartZone>
    <WebPartPages:WebPartZone ID="Right" runat="server"><ZoneTemplate>
        <wp:PageClearer ID="Clearer" runat="server" />
        <asp:Label ID="RightText" runat="server" Text="Right" />
    </ZoneTemplate></WebPartPages:WebPartZone>
</form>
