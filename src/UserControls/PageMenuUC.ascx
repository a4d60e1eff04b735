<%@ Control Language="C#" AutoEventWireup="true" Inherits="FT.PageMenuUC" %>
<asp:Panel ID="pnlPageMenu" runat="server" CssClass="pagemenu" Visible="false">
    <asp:Label ID="lblPageMenu" runat="server" />
</asp:Panel>
