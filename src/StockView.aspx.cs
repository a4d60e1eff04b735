/*
 * Shows a user's stock holdings in two report grids; on desktop the first lists combined rows, and
 * its scrip links open per-exchange rows for one ISIN in the second. Page_Load attaches both
 * grids' row, page, export and email handlers on every request, then on first load fills the
 * sell-of-stock list and binds grid 1. BindStockView is the single data path: it needs a "Y"
 * answer to an RMS request, then builds a template and column map, fetches rows and sets a row
 * filter. ShowReportRow names header cells, records the scrip and ISIN column positions and hides
 * helper columns.
 */
using FT.TradingBL;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FT
{
public partial class StockView : FT.BasePage, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Reloaded from the session at the start of each BindStockView call, since page fields do not
    /// survive postbacks.
    /// </summary>
    private User objUser;
    /// <summary>
    /// Selected value of ddlExchange; 0 makes BindStockView set isCombined.
    /// </summary>
    int intExchange=0;
 

    protected bool IsMobileRequest;
    protected bool IsTabletRequest;
    /// <summary>
    /// When true, grid 1 keeps its scrip names as plain text instead of ShowStock links.
    /// </summary>
    protected bool bHideScrip = false;

    /// <summary>
    /// Header row of the grid being bound; ShowReportRow reads its cell texts to decide which
    /// data-row cells to hide, so the header must pass through first.
    /// </summary>
    private GridViewRow grdRow;
    private bool isCombined;

    private double dbTodayFree;
    private double dbRecvFree;
    private double dbFreeWithPOOL;
    private double dbDPFree;
    private double dbDPAvail;
    private double dbDPBlock;
    private double dbDPValue;
    private double dbRecvAvail;
    private double dbRecvBlock;
    private double dbRecvValue;
    private double dbTodayAvail;
    private double dbTodayBlock;
    private double dbTodayValue;
    private double dbTotalAvail;
    private double dbTotalBlock;
    private double dbTotalFree;
    private double dbTotalValue;
    private double dbDPCollateralQty;
    private double dbDPSecurityCollateral;
    private double dbCreditForSale;
    private double dbSARCollateralQty;
    private double dbSARSecurityCollateral;
    private double dbTotalSecurityCollateral;
    private double dbAvailableWithPool;
    private double dbBlockedWithPool;
    private double dbValueWithPool;
    private double dbPoolCollateralQty;
    private double dbPoolSecurityCollateral;
    private double dbShortSellQty;
    private double dbPoolSARHolding;
    private double dbTotalCollateralQty;
    private double dbBuyAveragePrice;
    private double dbCurrentValue;
    private double dbMTMValue;
    private double dbDPPledgedQty;
    private double dbDPPledgedCollateral;
    private double dbPOOLPledgedQty;
    private double dbPOOLPledgedCollateral;

    private double dbTodayFree2;
    private double dbRecvFree2;
    private double dbFreeWithPOOL2;
    private double dbDPFree2;
    private double dbDPAvail2;
    private double dbDPBlock2;
    private double dbDPValue2;
    private double dbRecvAvail2;
    private double dbRecvBlock2;
    private double dbRecvValue2;
    private double dbTodayAvail2;
    private double dbTodayBlock2;
    private double dbTodayValue2;
    private double dbTotalAvail2;
    private double dbTotalBlock2;
    private double dbTotalFree2;
    private double dbTotalValue2;
    private double dbDPCollateralQty2;
    private double dbDPSecurityCollateral2;
    private double dbCreditForSale2;
    private double dbSARCollateralQty2;
    private double dbSARSecurityCollateral2;
    private double dbTotalSecurityCollateral2;
    private double dbAvailableWithPool2;
    private double dbBlockedWithPool2;
    private double dbValueWithPool2;
    private double dbPoolCollateralQty2;
    private double dbPoolSecurityCollateral2;
    private double dbShortSellQty2;
    private double dbPoolSARHolding2;
    private double dbTotalCollateralQty2;

    /// <summary>
    /// Set to 1 by BindStockView when grid 1's table has at least one row and a "5044" column;
    /// nothing in this class resets it to 0.
    /// </summary>
    private int intIndicatorColumn;


    protected void Page_Load(object sender, EventArgs e)
	{
		try
		{
            // Everything below, event wiring included, runs only for a logged-in user; without one
            // the page still focuses cmbSellStock.
            if (FT.SessionManager.SessionManager.GetLoggedinUser != null)
            {
                lblDisclaimer.Text = FT.GenericBL.ConfigManager.STOCKVIEW_DISCLAIMER_TEXT;

                // Handlers are attached on every request, postbacks included, because delegates
                // are not kept between requests and the grids raise their row and page events
                // later in the same request.
                FTReportGridUC1.gvRowEvent += new EventHandler<GridViewRowEventArgs>(FTReportGridUC1_gvRowEvent);
                FTReportGridUC1.gvExportEvent += new EventHandler<ImageClickEventArgs>(FTReportGridUC1_gvExportEvent);
                FTReportGridUC1.gvEmailEvent += new EventHandler<EventArgs>(FTReportGridUC1_gvEmailEvent);
                FTReportGridUC1.gvPageEvent += new EventHandler<GridViewPageEventArgs>(FTReportGridUC1_gvPageEvent);

                FTReportGridUC2.gvRowEvent += new EventHandler<GridViewRowEventArgs>(FTReportGridUC2_gvRowEvent);
                FTReportGridUC2.gvExportEvent += new EventHandler<ImageClickEventArgs>(FTReportGridUC2_gvExportEvent);
                FTReportGridUC2.gvEmailEvent += new EventHandler<EventArgs>(FTReportGridUC2_gvEmailEvent);
                FTReportGridUC2.gvPageEvent += new EventHandler<GridViewPageEventArgs>(FTReportGridUC2_gvPageEvent);

                IsMobileRequest = FT.Utility.IsMobileDevice();
                IsTabletRequest = FT.Utility.IsTabletDevice();

                strCSS = FT.Utility.IncludeCSS("Grid");

                if (IsMobileRequest)
                {
                    this.PUC1.CreatePageMenu("Reports");
                }

                // On postbacks the grids are rebound only by the button and paging handlers.
                if (!Page.IsPostBack)
                {
                    this.objUser = FT.SessionManager.SessionManager.GetLoggedinUser;
                    DataTable dt = Reports.GetSellOffStock(objUser.UserInfo.OMConString, objUser.ManagerVersion);

                    cmbSellStock.DataTextField = "SellOfStock";
                    cmbSellStock.DataValueField = "Value";

                    cmbSellStock.DataSource = dt;
                    cmbSellStock.DataBind();

                    // ListItem equality compares both text and value, so only the item with
                    // exactly this text and the value DPPOOLFREE is removed.
                    if (cmbSellStock.Items.Contains(new ListItem("Sell of DP + POOL stock", "DPPOOLFREE")))
                        cmbSellStock.Items.Remove(new ListItem("Sell of DP + POOL stock", "DPPOOLFREE"));

                    BindExchList();
                    // Bound after BindExchList because BindStockView reads
                    // ddlExchange.SelectedValue.
                    this.FTReportGridUC1.BindReportGrid(BindStockView(1));

                    ocDiv1.Attributes.Add("style", "display:none");
                }
                // Recomputed on every request from the session user.
                strLoginAllowed = CommonMethods.ReturnLoginAllowedArray(FT.SessionManager.SessionManager.GetLoggedinUser.LoginAllowed);
                strExchangeAllowed = CommonMethods.ReturnLoginAllowedArray(FT.SessionManager.SessionManager.GetLoggedinUser.ExchangesAllowed);
            }
            cmbSellStock.Focus();
		}
		catch (Exception ex)
		{
			// Failures are only logged; the page renders with whatever was bound before the
			// exception.
			FT.GenericBL.ErrorLog.WriteLog("StockView.aspx", "Page_Load", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
		}
	}

    #region METHODS

    /// <summary>
    /// Returns null when the RMS request is not answered "Y" or any step throws; callers pass that
    /// null straight to the grid.
    /// </summary>
    private DataTable BindStockView(int iGrid)
    {
        DataTable dtSummary = null;
        try
        {
            this.objUser = FT.SessionManager.SessionManager.GetLoggedinUser;
            // Convert.ToInt32 throws on an empty or non-numeric selection, which ends in the catch
            // and a null result.
            intExchange = Convert.ToInt32(ddlExchange.SelectedValue);

            DataTable dtTemplate = null;
            // The template, column map and rows are loaded only when this returns exactly "Y"; any
            // other answer leaves dtSummary null.
            if (Reports.GenerateRMSQSRequest(objUser.UserInfo.OMConString, objUser.UserId, objUser.GroupId, objUser.UserCode, objUser.GroupCode, 4, objUser.UserInfo.RMSMsmqpath, objUser.ManagerVersion, "") == "Y")
            {
                Template objTemplate = new Template(objUser.UserInfo.OCProfileDBConString, objUser.UserCode, 5, false, false);

                // Each grid has its own column map; any iGrid other than 1 is treated as grid 2.
                if (iGrid == 1)
                    CreateColumnHash(objTemplate);
                else
                    CreateColumnHashForUC2(objTemplate);

                dtTemplate = GetTemplateTable(objTemplate);


                if (iGrid == 1)
                {
                    // Symbol and ISIN are trimmed and upper-cased; grid 2 below takes its ISIN
                    // from hidISIN instead of the text box, upper-cased only.
                    dtSummary = Reports.GetStockView(objUser.UserInfo.OMConString,
                                        objUser.UserId, objUser.GroupId, intExchange, txtSymbol.Value.Trim().ToUpper(),
                                        txtISINCode.Value.Trim().ToUpper(), dtTemplate, objUser.ManagerVersion, objUser.UserInfo.OFConString, iGrid, "", "");

                    // The loop body checks only the column set, so the flag is set when a "5044"
                    // column exists and the table has at least one row; an empty table leaves it
                    // unchanged.
                    foreach (DataRow dr in dtSummary.Rows)
                    {
                        if (dtSummary.Columns.Contains("5044"))
                        {
                            intIndicatorColumn = 1;
                            break;
                        }
                    }
				}
                else
                {
                    dtSummary = Reports.GetStockView(objUser.UserInfo.OMConString,
                                        objUser.UserId, objUser.GroupId, intExchange, txtSymbol.Value.Trim().ToUpper(),
                                        hidISIN.Value.ToUpper(), dtTemplate, objUser.ManagerVersion, objUser.UserInfo.OFConString, iGrid, "", "");
				}
			}

			if (dtSummary == null)
				return null;

			// The filter goes on DefaultView, which is what a DataTable exposes when bound as a
			// data source, so the returned table carries it.
			DataView dvSTKView = dtSummary.DefaultView;

			string filter = string.Empty;

			if (!IsMobileRequest)
			{
				if (iGrid == 1)
				{
					// Column names are template column numbers in brackets, giving "[n] in
					// ('COMBINED')" where n is the ExchangeFlag number, so desktop grid 1 keeps
					// only combined rows.
					filter = "[" + (int)enumTemplateColumns.ExchangeFlag + "] in ('COMBINED')";
				}
				else
				{
					// hidExchAllowed.Value is placed into the IN list as is, so it must already
					// hold quoted, comma-separated values such as 'A','B'; a malformed list makes
					// RowFilter throw and the method return null. Rows with an empty symbol are
					// dropped as well.
					filter = "[" + (int)enumTemplateColumns.ExchangeFlag + "] in (" + hidExchAllowed.Value + ") and [" + (int)enumTemplateColumns.Symbol + "] <> ''";
				}
			}
			else
			{
				// On mobile both grids use the per-exchange filter, so grid 1 shows exchange rows
				// rather than combined ones.
				filter = "[" + (int)enumTemplateColumns.ExchangeFlag + "] in (" + hidExchAllowed.Value + ") and [" + (int)enumTemplateColumns.Symbol + "] <> ''";
			}

			dvSTKView.RowFilter = filter;

			// Not reached when the method returned early or threw, so isCombined then keeps its
			// earlier value.
			if (intExchange == 0)
			{
				isCombined = true;
			}
			else
			{
				isCombined = false;
			}
		}
		catch (Exception ex)
		{
			FT.GenericBL.ErrorLog.WriteLog("StockView.aspx", "BindStockView", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
			dtSummary = null;
		}
		return dtSummary;
    }

    #endregion

    #region FORM EVENTS

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Submit and Refresh both re-query from scratch and hide ocDiv1 again.
        this.FTReportGridUC1.BindReportGrid(BindStockView(1));
        ocDiv1.Attributes.Add("style", "display:none");
    }

    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/LBS/NetNetM.aspx?MenuId=506&Page=General");
    }

    protected void btnRefresh_Click(object sender, EventArgs e)
    {
        this.FTReportGridUC1.BindReportGrid(BindStockView(1));
        ocDiv1.Attributes.Add("style", "display:none");
    }

    void FTReportGridUC1_gvPageEvent(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // Paging re-runs the full query, RMS request included, instead of reusing earlier
            // data.
            FTReportGridUC1.ReportGridPageChange(BindStockView(1), e.NewPageIndex);
        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC1_gvPageEvent", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    void FTReportGridUC2_gvPageEvent(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // Reads hidISIN again, so it pages the ISIN currently held in that field.
            FTReportGridUC2.ReportGridPageChange(BindStockView(2), e.NewPageIndex);
        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC2_gvPageEvent", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    void FTReportGridUC1_gvRowEvent(object sender, GridViewRowEventArgs e)
    {
        try
        {
            ShowReportRow(e, 1);

            // The scrip name opens the ISIN's rows per exchange in the second grid (ShowStock in the markup).
            if (e.Row.RowType == DataControlRowType.DataRow && !bHideScrip && colScripNameIdx != -1 && colISINIdx != -1)
            {
                // Relies on colScripNameIdx and colISINIdx found when the header went through
                // ShowReportRow; an ISIN cell reading X123 yields javascript:ShowStock('X123').
                e.Row.Cells[colScripNameIdx].Text = "<a href=\"javascript:ShowStock('" + e.Row.Cells[colISINIdx].Text + "')\">" + e.Row.Cells[colScripNameIdx].Text + "</a>";
            }
        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC1_gvRowEvent", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    void FTReportGridUC2_gvRowEvent(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Grid 2 gets naming and hiding only, no links.
            ShowReportRow(e, 2);
        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC2_gvRowEvent", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Names the header row through AssignColumnNames(iGrid) and hides, in the header and data rows,
    /// the columns whose name starts with "hid" and the four nSellOf... columns.
    /// </summary>
    private void ShowReportRow(GridViewRowEventArgs e, int iGrid)
    {
        if (e.Row.RowType == DataControlRowType.Header)
        {
            // Kept for the following data rows, whose cells carry no column names.
            grdRow = e.Row;
            AssignColumnNames(iGrid);
            // Reset first so a header without cell ID 5001 or 5002 leaves -1, which turns off the
            // grid 1 links.
            colScripNameIdx = colISINIdx = -1;
            for (int iCol = 0; iCol < grdRow.Cells.Count; iCol++)
            {
                if (grdRow.Cells[iCol].ID == "5001")
                    colScripNameIdx = iCol;
                else if (grdRow.Cells[iCol].ID == "5002")
                    colISINIdx = iCol;
            }
        }
        if (e.Row.RowType == DataControlRowType.Header || e.Row.RowType == DataControlRowType.DataRow)
        {
            for (int iCol = 0; iCol < e.Row.Cells.Count; iCol++)
            {
                // Visibility follows the header text at the same index, so header and data rows
                // must have equal cell counts; cells are hidden rather than removed, keeping
                // indices stable.
                if (grdRow.Cells[iCol].Text.StartsWith("hid") || grdRow.Cells[iCol].Text.StartsWith("nSellOf"))
                    e.Row.Cells[iCol].Visible = false;
            }
        }
    }

    #endregion
}
}
