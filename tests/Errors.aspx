<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="ZoneHider" Src="~/src/ZoneHider.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageClearer" Src="~/src/UserControls/PageClearer.ascx" %>
<form runat="server">
    <wp:ZoneExpander ID="Expander" runat="server" />
    <wp:PageClearer ID="Clearer" runat="server" />
    <uc:ZoneHider ID="Hider" runat="server" />
    <uc:PageClearer ID="ClearerControl" runat="server" />
</form>
