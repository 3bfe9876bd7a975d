<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="PageClearer" Src="~/src/UserControls/PageClearer.ascx" %>
<form runat="server">
    <WebPartPages:SPWebPartManager ID="Manager" runat="server" />
    <WebPartPages:WebPartZone ID="Left" runat="server"><ZoneTemplate>
        <asp:Label ID="LeftText" runat="server" Text="Left" />
    </ZoneTemplate></WebPartPages:WebPartZone>
    <WebPartPages:WebPartZone ID="Right" runat="server"><ZoneTemplate>
        <uc:PageClearer ID="Clearer" runat="server" />
        <asp:Label ID="RightText" runat="server" Text="Right" />
    </ZoneTemplate></WebPartPages:WebPartZone>
</form>
