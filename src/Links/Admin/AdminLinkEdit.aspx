<%@ Page Language="C#" AutoEventWireup="false" ValidateRequest="false" MasterPageFile="~/WebStore/UI/layout.master" Inherits="obroVio.UI.AdminLinkEdit" %>
<asp:Content ContentPlaceHolderID="main" runat="server">
<portal:mojoPanel ID="mp1" runat="server">
<portal:CornerRounderTop ID="ctop1" runat="server" />
<asp:Panel ID="pnlStoreManager" runat="server">
<portal:ModuleTitleControlCustom ID="moduleTitle" runat="server" />
<portal:mojoPanel ID="MojoPanel1" runat="server">
<portal:mojoGridView ID="gvItems" runat="server" AutoGenerateColumns="false" AllowPaging="true" EmptyDataText="<%$ Resources:LinkModuleResource, InfoEmptyData %>">
<Columns>
<asp:TemplateField><ItemTemplate><%# FormatInfo(Eval("Name").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate><%# FormatInfo(Eval("Link").ToString()) %></ItemTemplate></asp:TemplateField>
<asp:TemplateField><ItemTemplate>
<asp:ImageButton ID="ibtnEdit" runat="server" CommandName="EditItem" CommandArgument='<%# Eval("Guid") %>' ImageUrl="<%# EditLinkImageUrl %>" AlternateText="<%# EditLinkText %>" ToolTip="<%# EditLinkText %>" CausesValidation="false" />
<asp:ImageButton ID="ibtnDelete" runat="server" CommandName="DeleteItem" CommandArgument='<%# Eval("Guid") %>' ImageUrl="<%# DeleteLinkImageUrl %>" AlternateText="<%# DeleteLinkText %>" ToolTip="<%# DeleteLinkText %>" CausesValidation="false" />
</ItemTemplate></asp:TemplateField>
</Columns>
</portal:mojoGridView>
<asp:Panel ID="pnlEdit" runat="server">
<portal:SiteLabel ID="lblName" runat="server" AssociatedControlID="txtName" Text="<%$ Resources:LinkModuleResource, LabelName %>" />
<asp:TextBox ID="txtName" runat="server" />
<asp:RequiredFieldValidator ID="rfvName" runat="server" ControlToValidate="txtName" ErrorMessage="*" />
<portal:SiteLabel ID="lblLink" runat="server" AssociatedControlID="txtLink" Text="<%$ Resources:LinkModuleResource, LabelLink %>" />
<asp:TextBox ID="txtLink" runat="server" />
<portal:mojoButton ID="btnSave" runat="server" />
<portal:mojoButton ID="btnDelete" runat="server" CausesValidation="false" />
</asp:Panel>
</portal:mojoPanel>
</asp:Panel>
<portal:CornerRounderBottom ID="cbottom1" runat="server" />
</portal:mojoPanel>
</asp:Content>
