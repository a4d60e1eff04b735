<%@ Control Language="C#" AutoEventWireup="true" Inherits="FT.FTReportGridUC" %>
<div class="reportgrid">
    <div class="reportgrid-tools">
        <asp:ImageButton ID="imgExport" runat="server" ImageUrl="~/images/export.svg" AlternateText="Export" ToolTip="Export to Excel" OnClick="imgExport_Click" />
        <asp:Button ID="btnEmail" runat="server" Text="E-mail" OnClick="btnEmail_Click" />
    </div>
    <asp:GridView ID="gvReport" runat="server" AutoGenerateColumns="true" AllowPaging="true" PageSize="5" CssClass="grid"
        OnRowDataBound="gvReport_RowDataBound" OnPageIndexChanging="gvReport_PageIndexChanging" />
</div>
