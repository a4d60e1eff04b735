/*
 * Builds the column layout and header labels for the stock view page's two holdings grids, and
 * rebinds both grids when the view button is clicked. GetTemplateTable takes a pipe-separated list
 * of column ids, either from the user's template or a fixed pair on mobile, and turns it into an
 * empty DataTable, appending each id from its fixed list that the template left out.
 * AssignColumnNames later rewrites a header row's id texts into localized labels through
 * GetColumnName, which reads htColumnMap for grid 1 and htColumnMapUC2 for any other grid number.
 * ReturnSegmentID is a standalone lookup from an exchange name to a numeric code.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT.GenericBL;
using FT.TradingBL;

namespace FT
{
public partial class StockView : FT.BasePage
{
    protected string strCSS = string.Empty;

    /// <summary>
    /// Maps a column id, as text, to its display name and is read by GetColumnName for grid 1. Keys
    /// must match the id string exactly; an absent key makes the Hashtable return null, and the
    /// ToString that follows then throws.
    /// </summary>
    Hashtable htColumnMap = new Hashtable();
    /// <summary>
    /// Same kind of id-to-name map, used by GetColumnName for every grid number other than 1.
    /// </summary>
    Hashtable htColumnMapUC2 = new Hashtable();
    protected string strLoginAllowed = string.Empty;
    protected string strExchangeAllowed = string.Empty;
    /// <summary>
    /// Hidden-column names that GetTemplateTable appends when the template lacks the matching id;
    /// each name goes into the name list at the same position as its id in the id list.
    /// </summary>
    private string strHidExchange = "hidExch";
    private string strHidSeries = "hidSeries";
    private string strHidSymbol = "hidSymbol";
    private string strHidToken = "hidToken";
    private string strHidISIN = "hidISIN";
    private string strHidLTP = "hidLTP";
    private string strHidDPAvail = "hidDPAvail";
    private string strHidDPBlock = "hidDPBlock";
    private string strHidDPFree = "hidDPFree";
    private string strHidDPValue = "hidDPValue";
    private string strHidRecvAvail = "hidRecvAvail";
    private string strHidRecvBlock = "hidRecvBlock";
    private string strHidRecvFree = "hidRecvFree";
    private string strHidRecvValue = "hidRecvValue";
    private string strHidTodayAvail = "hidTodayAvail";
    private string strHidTodayBlock = "hidTodayBlock";
    private string strHidTodayFree = "hidTodayFree";
    private string strHidTodayValue = "hidTodayValue";
    private string strHidTotalAvail = "hidTotalAvail";
    private string strHidTotalBlock = "hidTotalBlock";
    private string strHidTotalFree = "hidTotalFree";
    private string strHidTotalValue = "hidTotalValue";
    private string strHidDPCollateralQty = "hidCollateralQty";
    private string strHidCollateralPrice = "hidCollateralPrice";
    private string strHidDPCollateralHairCutPerc = "hidDPCollateralHairCutPerc";
    private string strHidSecurityCollateral = "hidSecurityCollateral";
    private string strHidCreditForSale = "hidCreditForSale";
    private string strHidSARCollateralQty = "hidSARCollateralQty";
    private string strHidSARSecurityCollateral = "hidSARSecurityCollateral";
    private string strHidTotalSecCollateral = "hidTotalSecCollateral";
    private string strHidAvPool = "hidAvPool";
    private string strHidBlPool = "hidBlPool";
    private string strHidFreePool = "hidFreePool";
    private string strHidValuePool = "hidValuePool";
    private string strHidPoolCollateralQty = "hidPoolCollateralQty";
    private string strHidPoolSecurityCollateral = "hidPoolSecurityCollateral";
    private string strHidPoolCollHairCutPerc = "hidPoolCollHairCutPerc";
    private string strHidSARCollHairCutPerc = "hidSARCollHairCutPerc";
    private string strHidCFSHairCutPerc = "hidCFSHairCutPerc";
    private string strHidShortSellQty = "hidShortSellQty";
    private string strHidPoolSARHolding = "hidPoolSARHolding";
    private string strHidTotalCollateralQty = "hidTotalCollateralQty";
    private string strHidBuyAvgPrice = "hidBuyAvgPrice";
    private string strHidIndicator = "hidIndicator";
    private string strHidCurrentValue = "hidCurrentValue";
    private string strHidMTMValue = "hidMTMValue";

    private string strHidDPPledgedQty = "hidDPPledgedQty";
    private string strHidDPPledgedCollateral = "hidDPPledgedCollateral";
    private string strHidPOOLPledgedQty = "hidPOOLPledgedQty";
    private string strHidPOOLPledgedCollateral = "hidPOOLPledgedCollateral";

    /// <summary>
    /// Column positions, each starting at -1, an index no DataTable column can have, so -1 means
    /// the position has not been set.
    /// </summary>
    private int colMktSegIdx = -1;
    private int colScripNameIdx = -1;
    private int colISINIdx = -1;
    private int colClosePrIdx = -1;
    private int colDPAvailIdx = -1;
    private int colDPBlockIdx = -1;
    private int colDPFreeIdx = -1;
    private int colDPValueIdx = -1;
    private int colRecvAvailIdx = -1;
    private int colRecvBlockIdx = -1;
    private int colRecvFreeIdx = -1;
    private int colRecvValueIdx = -1;
    private int colTodayAvailIdx = -1;
    private int colTodayBlockIdx = -1;
    private int colTodayFreeIdx = -1;
    private int colTodayValueIdx = -1;
    private int colTotalAvailIdx = -1;
    private int colTotalBlockIdx = -1;
    private int colTotalFreeIdx = -1;
    private int colTotalValueIdx = -1;
    private int colDPCollateralQtyIdx = -1;
    private int colCollateralPriceIdx = -1;
    private int colDPCollateralHairCutPercIdx = -1;
    private int colSecurityCollateralIdx = -1;
    private int colCreditForSaleIdx = -1;
    private int colSARCollateralQty = -1;
    private int colSARSecurityCollateralIdx = -1;
    private int colTotalSecurityCollateralIdx = -1;
    private int colTokenIdx = -1;
    private int colSymbolIdx = -1;
    private int colSeriesIdx = -1;
    private int colSellOfTodayIdx = -1;
    private int colSellOfReceivablesIdx = -1;
    private int colSellOfDematIdx = -1;
    private int colSellOfPOOLIdx = -1;
    private int colAvPool = -1;
    private int colBlPool = -1;
    private int colFreePool = -1;
    private int colValuePool = -1;
    private int colPoolCollateralQty = -1;
    private int colPoolSecurityCollateral = -1;
    private int colPoolCollHairCutPerc = -1;
    private int colSARCollHairCutPerc = -1;
    private int colCFSHairCutPerc = -1;
    private int colShortSellQty = -1;
    private int colPoolSARHolding = -1;
    private int colTotalCollateralQty = -1;
    private int colBuyAvgPrice = -1;
    private int colIndicator = -1;
    private int colCurrentValue = -1;
    private int colMTMValue = -1;

    private int colDPPledgedQty = -1;
    private int colDPPledgedCollateral = -1;
    private int colPOOLPledgedQty = -1;
    private int colPOOLPledgedCollateral = -1;

    private string strAssignedCol = string.Empty;
    private string strAssignedColName = string.Empty;

    /// <summary>
    /// Builds an empty DataTable whose column names are column ids: first the template's ids in
    /// their own order, then each id from a fixed list that the template does not already contain,
    /// then four sell columns.
    /// </summary>
    DataTable GetTemplateTable(FT.TradingBL.Template objTemplate)
    {
        DataTable dataTable = new DataTable();

        List<string> listColumns = new List<string>();
        string[] strCol = null;
        // The id and name strings grow in step as pipe-separated lists; only the id list decides
        // the table's columns.
        string strAssColId = "";
        string strAssColName = "";

        // On mobile the template is not read at all, so objTemplate is not dereferenced on this
        // path and the grid starts with just the ids 5001 and 76 before the appended extras.
        if (IsMobileRequest)
        {   
            strAssColId = "5001|76";
            strAssColName = "ScripName|ClosePrice";

            strCol = strAssColId.Split('|');
        }
        else
        {
            strAssColId = objTemplate.AssignedColumns;
            strAssColName = objTemplate.AssignedColumnNames;

            // Splitting a null AssignedColumns throws NullReferenceException, and an empty string
            // splits into one empty id rather than none.
            strCol = objTemplate.AssignedColumns.Split('|');
        }
        // The list holds only the template's ids. Ids appended below are never added to it, so
        // every later check tests the template alone.
        for(int iCol=0; iCol < strCol.Length; iCol++)
        {
            listColumns.Add(strCol[iCol]);
        }
        // Each block below appends one id and its hidden name only when the template does not
        // already carry that id, so a template column keeps its own position. Example: for
        // template 5001|76|8 the LTP block skips 8, and the final id list begins 5001|76|8
        // followed by the exchange-flag id.
        if (!FindColumn(listColumns, ((int)enumTemplateColumns.ExchangeFlag).ToString()))
        {
            // The enum is cast to int so the id is appended as its number, in the same form as the
            // numeric strings in the template.
            strAssColId = strAssColId + "|" + (int)enumTemplateColumns.ExchangeFlag;
            strAssColName = strAssColName + "|" + strHidExchange;
        }
        if (!FindColumn(listColumns, ((int)enumTemplateColumns.ScripToken).ToString()))
        {
            strAssColId = strAssColId + "|" + (int)enumTemplateColumns.ScripToken;
            strAssColName = strAssColName + "|" + strHidToken;
        }
        if (!FindColumn(listColumns, ((int)enumTemplateColumns.Series).ToString()))
        {
            strAssColId = strAssColId + "|" + (int)enumTemplateColumns.Series;
            strAssColName = strAssColName + "|" + strHidSeries;
        }
        if (!FindColumn(listColumns, ((int)enumTemplateColumns.Symbol).ToString()))
        {
            strAssColId = strAssColId + "|" + (int)enumTemplateColumns.Symbol;
            strAssColName = strAssColName + "|" + strHidSymbol;
        }
        // From here the checks use literal id strings rather than enum values; each literal is
        // paired with the hidden name added beside it.
        if (!FindColumn(listColumns, "5002"))
        {
            strAssColId += "|" + 5002;
            strAssColName = strAssColName + "|" + strHidISIN;
        }
        if(!FindColumn(listColumns, "8"))
        {
            strAssColId = strAssColId + "|" + 8;
            strAssColName = strAssColName + "|" + strHidLTP;
        }
        if (!FindColumn(listColumns, "5003"))
        {
            strAssColId = strAssColId + "|" + 5003;
            strAssColName = strAssColName + "|" + strHidDPAvail;
        }
        if (!FindColumn(listColumns, "5004"))
        {
            strAssColId = strAssColId + "|" + 5004;
            strAssColName = strAssColName + "|" + strHidDPBlock;
        }
        if (!FindColumn(listColumns, "5005"))
        {
            strAssColId = strAssColId + "|" + 5005;
            strAssColName = strAssColName + "|" + strHidDPFree;
        }
        if (!FindColumn(listColumns, "5006"))
        {
            strAssColId = strAssColId + "|" + 5006;
            strAssColName = strAssColName + "|" + strHidDPValue;
        }
        if (!FindColumn(listColumns, "5007"))
        {
            strAssColId = strAssColId + "|" + 5007;
            strAssColName = strAssColName + "|" + strHidRecvAvail;
        }
        if (!FindColumn(listColumns, "5008"))
        {
            strAssColId = strAssColId + "|" + 5008;
            strAssColName = strAssColName + "|" + strHidRecvBlock;
        }
        if (!FindColumn(listColumns, "5009"))
        {
            strAssColId = strAssColId + "|" + 5009;
            strAssColName = strAssColName + "|" + strHidRecvFree;
        }
        if (!FindColumn(listColumns, "5010"))
        {
            strAssColId = strAssColId + "|" + 5010;
            strAssColName = strAssColName + "|" + strHidRecvValue;
        }
        if (!FindColumn(listColumns, "5011"))
        {
            strAssColId = strAssColId + "|" + 5011;
            strAssColName = strAssColName + "|" + strHidTodayAvail;
        }
        if (!FindColumn(listColumns, "5012"))
        {
            strAssColId = strAssColId + "|" + 5012;
            strAssColName = strAssColName + "|" + strHidTodayBlock;
        }
        if (!FindColumn(listColumns, "5013"))
        {
            strAssColId = strAssColId + "|" + 5013;
            strAssColName = strAssColName + "|" + strHidTodayFree;
        }
        if (!FindColumn(listColumns, "5014"))
        {
            strAssColId = strAssColId + "|" + 5014;
            strAssColName = strAssColName + "|" + strHidTodayValue;
        }
        if (!FindColumn(listColumns, "5015"))
        {
            strAssColId = strAssColId + "|" + 5015;
            strAssColName = strAssColName + "|" + strHidTotalAvail;
        }
        if (!FindColumn(listColumns, "5016"))
        {
            strAssColId = strAssColId + "|" + 5016;
            strAssColName = strAssColName + "|" + strHidTotalBlock;
        }
        if (!FindColumn(listColumns, "5017"))
        {
            strAssColId = strAssColId + "|" + 5017;
            strAssColName = strAssColName + "|" + strHidTotalFree;
        }
        if (!FindColumn(listColumns, "5018"))
        {
            strAssColId = strAssColId + "|" + 5018;
            strAssColName = strAssColName + "|" + strHidTotalValue;
        }
        if (!FindColumn(listColumns, "5019"))
        {
            strAssColId = strAssColId + "|" + 5019;
            strAssColName = strAssColName + "|" + strHidDPCollateralQty;
        }
        if (!FindColumn(listColumns, "5020"))
        {
            strAssColId = strAssColId + "|" + 5020;
            strAssColName = strAssColName + "|" + strHidCollateralPrice;
        }
        if (!FindColumn(listColumns, "5021"))
        {
            strAssColId = strAssColId + "|" + 5021;
            strAssColName = strAssColName + "|" + strHidDPCollateralHairCutPerc;
        }
        if (!FindColumn(listColumns, "5022"))
        {
            strAssColId = strAssColId + "|" + 5022;
            strAssColName = strAssColName + "|" + strHidSecurityCollateral;
        }
        if (!FindColumn(listColumns, "5023"))
        {
            strAssColId = strAssColId + "|" + 5023;
            strAssColName = strAssColName + "|" + strHidCreditForSale;
        }
        if (!FindColumn(listColumns, "5024"))
        {
            strAssColId = strAssColId + "|" + 5024;
            strAssColName = strAssColName + "|" + strHidSARCollateralQty;
        }
        if (!FindColumn(listColumns, "5025"))
        {
            strAssColId = strAssColId + "|" + 5025;
            strAssColName = strAssColName + "|" + strHidSARSecurityCollateral;
        }
        if (!FindColumn(listColumns, "5026"))
        {
            strAssColId = strAssColId + "|" + 5026;
            strAssColName = strAssColName + "|" + strHidTotalSecCollateral;
        }
        // Ids 5027 to 5029 have no check, so they appear only when the template lists them.
        if (!FindColumn(listColumns, "5030"))
        {
            strAssColId = strAssColId + "|" + 5030;
            strAssColName = strAssColName + "|" + strHidAvPool;
        }
        if (!FindColumn(listColumns, "5031"))
        {
            strAssColId = strAssColId + "|" + 5031;
            strAssColName = strAssColName + "|" + strHidBlPool;
        }
        if (!FindColumn(listColumns, "5032"))
        {
            strAssColId = strAssColId + "|" + 5032;
            strAssColName = strAssColName + "|" + strHidFreePool;
        }
        if (!FindColumn(listColumns, "5033"))
        {
            strAssColId = strAssColId + "|" + 5033;
            strAssColName = strAssColName + "|" + strHidValuePool;
        }
        if (!FindColumn(listColumns, "5034"))
        {
            strAssColId = strAssColId + "|" + 5034;
            strAssColName = strAssColName + "|" + strHidPoolCollateralQty;
        }
        if (!FindColumn(listColumns, "5035"))
        {
            strAssColId = strAssColId + "|" + 5035;
            strAssColName = strAssColName + "|" + strHidPoolSecurityCollateral;
        }
        if (!FindColumn(listColumns, "5036"))
        {
            strAssColId = strAssColId + "|" + 5036;
            strAssColName = strAssColName + "|" + strHidPoolCollHairCutPerc;
        }
        if (!FindColumn(listColumns, "5037"))
        {
            strAssColId = strAssColId + "|" + 5037;
            strAssColName = strAssColName + "|" + strHidSARCollHairCutPerc;
        }
        if (!FindColumn(listColumns, "5038"))
        {
            strAssColId = strAssColId + "|" + 5038;
            strAssColName = strAssColName + "|" + strHidCFSHairCutPerc;
        }
        if (!FindColumn(listColumns, "5039"))
        {
            strAssColId = strAssColId + "|" + 5039;
            strAssColName = strAssColName + "|" + strHidShortSellQty;
        }
        // 5040 is also skipped, so it is present only when the template includes it.
        if (!FindColumn(listColumns, "5041"))
        {
            strAssColId = strAssColId + "|" + 5041;
            strAssColName = strAssColName + "|" + strHidPoolSARHolding;
        }
        if (!FindColumn(listColumns, "5042"))
        {
            strAssColId = strAssColId + "|" + 5042;
            strAssColName = strAssColName + "|" + strHidTotalCollateralQty;
        }
        if (!FindColumn(listColumns, "5043"))
        {
            strAssColId = strAssColId + "|" + 5043;
            strAssColName = strAssColName + "|" + strHidBuyAvgPrice;
        }
        if (!FindColumn(listColumns, "5044"))
        {
            strAssColId = strAssColId + "|" + 5044;
            strAssColName = strAssColName + "|" + strHidIndicator;
        }
        if (!FindColumn(listColumns, "5045"))
        {
            strAssColId = strAssColId + "|" + 5045;
            strAssColName = strAssColName + "|" + strHidCurrentValue;
        }
        if (!FindColumn(listColumns, "5046"))
        {
            strAssColId = strAssColId + "|" + 5046;
            strAssColName = strAssColName + "|" + strHidMTMValue;
        }

        // The four pledged quantity and collateral ids for DP and pool come last among the
        // appended ids, after the MTM value id.
        if (!FindColumn(listColumns, "5082"))
        {
            strAssColId = strAssColId + "|" + 5082;
            strAssColName = strAssColName + "|" + strHidDPPledgedQty;
        }
        if (!FindColumn(listColumns, "5083"))
        {
            strAssColId = strAssColId + "|" + 5083;
            strAssColName = strAssColName + "|" + strHidDPPledgedCollateral;
        }
        if (!FindColumn(listColumns, "5084"))
        {
            strAssColId = strAssColId + "|" + 5084;
            strAssColName = strAssColName + "|" + strHidPOOLPledgedQty;
        }
        if (!FindColumn(listColumns, "5085"))
        {
            strAssColId = strAssColId + "|" + 5085;
            strAssColName = strAssColName + "|" + strHidPOOLPledgedCollateral;
        }

        // Columns come from the final id list, so each one is named by its id, not its display
        // name, and gets the DataTable default type of string. A template that lists the same id
        // twice yields two equal names, and Columns.Add throws DuplicateNameException.
        strCol = strAssColId.Split('|');
        for (int iCol = 0; iCol < strCol.Length; iCol++)
        {
            dataTable.Columns.Add(strCol[iCol]);
        }

        // The four sell columns follow every id column and are typed string explicitly. They are
        // not in the id list, so no template check guards them.
        dataTable.Columns.Add("nSellOfToday", typeof(string));
        dataTable.Columns.Add("nSellOfReceivables", typeof(string));
        dataTable.Columns.Add("nSellOfDemat", typeof(string));
        dataTable.Columns.Add("nSellOfPOOL", typeof(string));

        // The table has no rows; only its column set is built here.
        return dataTable;
    }

    private bool FindColumn(List<string> lstColList, string strColId)
    {
        // Exact, case-sensitive match through List.IndexOf. An id with spaces around it, such as "
        // 8", does not match "8", so the required id is appended as well.
        return lstColList.IndexOf(strColId) != -1;
    }

    /// <summary>
    /// Turns the header row's cell texts, which are column ids, into display names. Each cell's id
    /// is saved in ID first because the text is overwritten with the name, and the width check
    /// further down still needs the id. iGrid picks the column map: 1 uses htColumnMap, anything
    /// else uses htColumnMapUC2.
    /// </summary>
    void AssignColumnNames(int iGrid)
    {
        try
        {
            // The loop walks grdRow cell by cell. An exception on one cell ends it, so earlier
            // cells keep their names and later cells still show raw ids.
            for (int iCol = 0; iCol < grdRow.Cells.Count; iCol++)
            {
                grdRow.Cells[iCol].ID = grdRow.Cells[iCol].Text;
                // Both branches make the same call, because GetColumnName picks the map from iGrid
                // by itself.
                if( iGrid == 1)
                {
                    grdRow.Cells[iCol].Text = GetColumnName(grdRow.Cells[iCol].Text, iGrid);
                }
                else
                {
                    grdRow.Cells[iCol].Text = GetColumnName(grdRow.Cells[iCol].Text, iGrid);
                }

                // culture specific names in the column header
                grdRow.Cells[iCol].Text = ResourceManager.GetCultureSpecificNames(grdRow.Cells[iCol].Text);

                // mobile specific requirement
                if(grdRow.Cells[iCol].ID == "76")
                {
                    // The check reads the saved ID, because the text now holds the translated
                    // name. It tests only for id 76, so a desktop template that includes 76 gets
                    // this width too.
                    grdRow.Cells[iCol].Width = Unit.Pixel(150);
                }
            }

        }
        catch (Exception ex)
        {
            // Any exception, including a missing map key raised in GetColumnName, is logged here
            // and not rethrown, so the page still renders with partly converted headers.
            ErrorLog.WriteLog("StockView.aspx", "AssignColumnNames", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    
    }

    /// <summary>
    /// Returns the display name for one column id, using htColumnMap when iGrid is 1 and
    /// htColumnMapUC2 otherwise.
    /// </summary>
    string GetColumnName(string strColId, int iGrid)
    {
        string strColName = string.Empty;

        if (!IsMobileRequest)
        {
            if (iGrid == 1)
            {
                // For an absent key the Hashtable returns null and ToString throws
                // NullReferenceException; that exception reaches the catch in AssignColumnNames.
                strColName = htColumnMap[strColId].ToString();
            }
            else
            {
                strColName = htColumnMapUC2[strColId].ToString();
            }
        }
        else
        {
            // On mobile, ids 5015 to 5017 get fixed short labels without touching the maps, so
            // those ids need no map entry there. Every other id falls back to the same map lookup
            // as on desktop.
            if(strColId == "5015")
            {
                strColName = "T. Avail";
            }
            else if(strColId == "5016")
            {
                strColName = "T. Block";
            }
            else if (strColId == "5017")
            {
                strColName = "T. Free";
            }
            else
            {
                if (iGrid == 1)
                {
                    strColName = htColumnMap[strColId].ToString();
                }
                else
                {
                    strColName = htColumnMapUC2[strColId].ToString();
                }
            }
        }

        return strColName;
    }

    protected void btnSV_Click(object sender, EventArgs e)
    {
        // Grid 2 is bound before grid 1. Thread.Sleep then blocks the request thread for one
        // second between the two binds, which adds a full second to the response for every click.
        FTReportGridUC2.BindReportGrid(BindStockView(2));
        System.Threading.Thread.Sleep(1000);
        FTReportGridUC1.BindReportGrid(BindStockView(1));
        // Makes the container visible by writing an inline style after both grids are bound. If
        // either bind throws, this line is not reached.
        ocDiv1.Attributes.Add("style", "display:block");
    }

    //method to retriev the id of contract suppoted
    private int ReturnSegmentID(string strExchange)
    {
        // The comparisons are exact and case-sensitive, so any other text, including null or a
        // lowercase name such as "nse", returns the default 0.
        int iContractReturn = 0;
        try
        {
            if (strExchange == "NSE")
            {
                iContractReturn = 1;
            }
            else if (strExchange == "BSE")
            {
                iContractReturn = 8;
            }
            else if (strExchange == "MSE CASH")
            {
                iContractReturn = 512;
            }
            else if (strExchange == "NSEL")
            {
                iContractReturn = 256;
            }
        }
        catch (Exception)
        {
        }
        return iContractReturn;
    } 
}
}
