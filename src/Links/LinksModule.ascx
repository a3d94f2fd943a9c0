<%@ Control Language="C#" AutoEventWireup="false" Inherits="obroVio.UI.LinksModule" %>
<portal:ModulePanel ID="pnlContainer" runat="server" CssClass="module linksmodule">
<portal:mojoPanel ID="mp1" runat="server">
<portal:CornerRounderTop ID="ctop1" runat="server" />
<asp:Panel ID="pnlWrapper" runat="server">
<portal:ModuleTitleControlCustom ID="TitleControl" runat="server" />
<portal:mojoPanel ID="MojoPanel1" runat="server">
<asp:DropDownList ID="ddlLinks" runat="server" onchange="if (this.value) { window.location.href = this.value; }" />
</portal:mojoPanel>
</asp:Panel>
<portal:CornerRounderBottom ID="cbottom1" runat="server" />
</portal:mojoPanel>
</portal:ModulePanel>
