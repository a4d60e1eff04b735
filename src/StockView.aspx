<%@ Page Language="C#" AutoEventWireup="true" Inherits="FT.StockView" %>
<%@ Register Src="~/UserControls/FTReportGridUC.ascx" TagPrefix="uc" TagName="FTReportGridUC" %>
<%@ Register Src="~/UserControls/PageMenuUC.ascx" TagPrefix="uc" TagName="PageMenuUC" %>
<!DOCTYPE html>
<html>
<head>
    <title>Stock View</title>
    <%= strCSS %>
    <script type="text/javascript">
        var arrLoginAllowed = <%= strLoginAllowed == "" ? "[]" : strLoginAllowed %>;
        var arrExchangeAllowed = <%= strExchangeAllowed == "" ? "[]" : strExchangeAllowed %>;

        // Drill down: shows the ISIN's rows per exchange in the second grid.
        function ShowStock(strISIN) {
            document.getElementById('hidISIN').value = strISIN;
            document.getElementById('btnSV').click();
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <uc:PageMenuUC ID="PUC1" runat="server" />
        <h3>Stock View</h3>
        <table>
            <tr>
                <td>Sell Off Stock</td>
                <td><asp:DropDownList ID="cmbSellStock" runat="server" /></td>
                <td>Exchange</td>
                <td><asp:DropDownList ID="ddlExchange" runat="server" /></td>
            </tr>
            <tr>
                <td>Symbol</td>
                <td><input type="text" id="txtSymbol" runat="server" /></td>
                <td>ISIN Code</td>
                <td><input type="text" id="txtISINCode" runat="server" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
        <asp:Button ID="btnRefresh" runat="server" Text="Refresh" OnClick="btnRefresh_Click" />
        <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
        <asp:Button ID="btnSV" runat="server" Text="Show" OnClick="btnSV_Click" style="display:none" />
        <input type="hidden" id="hidISIN" runat="server" />
        <input type="hidden" id="hidExchAllowed" runat="server" />

        <uc:FTReportGridUC ID="FTReportGridUC1" runat="server" />
        <div id="ocDiv1" runat="server">
            <uc:FTReportGridUC ID="FTReportGridUC2" runat="server" />
        </div>
        <p><asp:Label ID="lblDisclaimer" runat="server" /></p>
    </form>
</body>
</html>
