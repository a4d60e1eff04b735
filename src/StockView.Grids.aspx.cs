/*
 * Exports and emails the two stock-view report grids, and builds the lookup data they use: the
 * exchange drop-down with its quoted list of exchange flags, and one column-id-to-name map per
 * grid. Each export or email handler calls BindStockView with its grid number. It then turns
 * paging off, binds, renders the grid into a StringWriter, turns paging back on, and passes the
 * HTML and the table to the grid control's export or email method. Export also sets a row filter
 * on the table's default view. Grid 1 keeps only COMBINED rows, while grid 2 keeps rows whose
 * exchange flag is in the list that BindExchList writes into hidExchAllowed. CreateColumnHash and
 * CreateColumnHashForUC2 fill htColumnMap and htColumnMapUC2, which must not already hold the keys
 * they add.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using FT.SessionManager;
using FT.GenericBL;
using FT.GenericDA;
using System.IO;
using FT.TradingBL;

namespace FT
{
    public partial class StockView : BasePage, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Exports grid 1. The table from BindStockView(1) is bound with paging off, rendered to
        /// HTML, and handed with the table to ExportReportGrid under the name "StockView".
        /// </summary>
        private void FTReportGridUC1_gvExportEvent(object sender, ImageClickEventArgs e)
        {
            try
            {
                // bHideScrip stays true while the grid is built and rendered. It is cleared in
                // finally, so it is reset even when BindStockView throws or the method returns
                // early on a null table.
                bHideScrip = true;
                // With paging off, the rendered HTML holds every bound row instead of only the
                // current page. ExcelClick and a border width of 1 are set before the grid is
                // bound and rendered.
                FTReportGridUC1.GridPaging = false;
                FTReportGridUC1.ExcelClick = true;
                FTReportGridUC1.BorderWidth = 1;
                DataTable dtReport = BindStockView(1);
                // A null table ends the export with nothing sent. finally still clears bHideScrip,
                // but GridPaging stays false because the line that restores it is never reached.
                if (dtReport == null)
                    return;


                DataView dvExportResult = dtReport.DefaultView;
                // Builds a filter on the column whose name is the integer value of
                // enumTemplateColumns.ExchangeFlag, in the form "[<flag>] in ('COMBINED')". The
                // brackets let a numeric column name be read as a column rather than a literal.
                string filter = "[" + (int)enumTemplateColumns.ExchangeFlag + "] in ('COMBINED')";
                // The filter is set on the table's DefaultView, so it affects whatever reads the
                // table through that view. The rows themselves stay in dtReport.
                dvExportResult.RowFilter = filter;


                // The same dtReport object goes to both BindReportGrid and ExportReportGrid, so
                // the filter on its DefaultView is in place for both calls.
                FTReportGridUC1.BindReportGrid(dtReport);
                StringWriter sw = new StringWriter();
                HtmlTextWriter hw = new HtmlTextWriter(sw);
                // Rendering into a StringWriter captures the grid's HTML without writing to the
                // response. This works outside the form only because VerifyRenderingInServerForm
                // is overridden below.
                FTReportGridUC1.ReportGrid.RenderControl(hw);
                // Paging goes back on only after the unpaged HTML is in sw. If an exception occurs
                // before this line, paging stays off.
                FTReportGridUC1.GridPaging = true;

                FTReportGridUC1.ExportReportGrid(sw, dtReport, "StockView");

            }
            catch (Exception ex)
            {
                // The error is logged with the page and handler names and is not rethrown, so the
                // click ends without an export and without an error page.
                ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC1_gvExportEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            finally
            {
                bHideScrip = false;
            }
        }

        /// <summary>
        /// Follows the same export flow for grid 2 with BindStockView(2). The row filter keeps only
        /// rows whose exchange is listed in hidExchAllowed and whose symbol is non-empty.
        /// </summary>
        private void FTReportGridUC2_gvExportEvent(object sender, ImageClickEventArgs e)
        {
            try
            {
                bHideScrip = true;

                FTReportGridUC2.GridPaging = false;
                FTReportGridUC2.ExcelClick = true;
                FTReportGridUC2.BorderWidth = 1;
                DataTable dtReport = BindStockView(2);
                if (dtReport == null)
                    return;

                DataView dvExportResult = dtReport.DefaultView;
                // hidExchAllowed.Value is spliced into the in-list exactly as BindExchList wrote
                // it. For example, "'NSE','BSE','COMBINED'" gives "[<flag>] in
                // ('NSE','BSE','COMBINED') and [<symbol>] <> ''". The field must therefore hold a
                // quoted, comma-separated list with no trailing comma.
                string filter = "[" + (int)enumTemplateColumns.ExchangeFlag + "] in (" + hidExchAllowed.Value + ") and [" + (int)enumTemplateColumns.Symbol + "] <> ''";
                dvExportResult.RowFilter = filter;

                FTReportGridUC2.BindReportGrid(dtReport);
                StringWriter sw = new StringWriter();
                HtmlTextWriter hw = new HtmlTextWriter(sw);
                FTReportGridUC2.ReportGrid.RenderControl(hw);
                FTReportGridUC2.GridPaging = true;

                FTReportGridUC2.ExportReportGrid(sw, dtReport, "StockView");

            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC2_gvExportEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            finally
            {
                bHideScrip = false;
            }
        }

        /// <summary>
        /// Overriding this with an empty body skips ASP.NET's check that a control renders inside a
        /// server form. Without it, the export and email handlers would throw when they call
        /// RenderControl on the grids directly.
        /// </summary>
        public override void VerifyRenderingInServerForm(System.Web.UI.Control control)
        {
        }

        #region common

        /// <summary>
        /// Fills ddlExchange with "Combined" under key "0", plus one entry for each exchange the
        /// logged-in user has set to "ON", keyed by the exchange enum's integer as a string. In
        /// parallel it writes hidExchAllowed as a quoted list of the exchange flags that the grid-2
        /// export filter reads.
        /// </summary>
        private void BindExchList()
        {
            Dictionary<string, string> dictExchAllowed = new Dictionary<string, string>();
            // Indexing this Dictionary throws KeyNotFoundException for a missing key.
            // ExchangesAllowed must therefore contain entries for NSE, BSE, NSE_FO, MSEI_FIM,
            // MSEI_EQUITY and DSE; any value other than "ON" leaves that exchange out.
            Dictionary<string, string> allowedExch = SessionManager.SessionManager.GetLoggedinUser.ExchangesAllowed;

            dictExchAllowed.Add("0", "Combined");
            // Desktop requests check only the user's flags. Mobile requests also need the
            // LBS_NSE_ON and LBS_BSE_ON config switches to be "ON" before NSE or BSE are offered,
            // while NSE_FO and MSEI_FIM are checked the same way on both paths.
            if (!IsMobileRequest)
            {
                if (allowedExch[((int)enumExchange.NSE).ToString()] == "ON")
                {
                    dictExchAllowed.Add(((int)enumExchange.NSE).ToString(), "NSE");
                    // This line uses = rather than +=, so when NSE is on it starts the list
                    // afresh. When NSE is off, the later appends add to whatever value the hidden
                    // field already held.
                    hidExchAllowed.Value = "'NSE',";
                }

                if (allowedExch[((int)enumExchange.BSE).ToString()] == "ON")
                {
                    dictExchAllowed.Add(((int)enumExchange.BSE).ToString(), "BSE");
                    hidExchAllowed.Value += "'BSE',";
                }

                if (allowedExch[((int)enumExchange.NSE_FO).ToString()] == "ON")
                {
                    // The drop-down text and the filter flag can differ from the enum name. Here
                    // NSE_FO is shown and filtered as "NSEL", and further down MSEI_EQUITY is
                    // shown as "MSE EQUITIES" but listed as 'MSE'.
                    dictExchAllowed.Add(((int)enumExchange.NSE_FO).ToString(), "NSEL");
                    hidExchAllowed.Value += "'NSEL',";
                }

                if (allowedExch[((int)enumExchange.MSEI_FIM).ToString()] == "ON")
                {
                    dictExchAllowed.Add(((int)enumExchange.MSEI_FIM).ToString(), "MSE-FIM");
                    hidExchAllowed.Value += "'MSE-FIM',";
                }
            }
            else
            {
                if (GenericBL.ConfigManager.LBS_NSE_ON == "ON")
                {
                    if (allowedExch[((int)enumExchange.NSE).ToString()] == "ON")
                    {
                        dictExchAllowed.Add(((int)enumExchange.NSE).ToString(), "NSE");
                        // As on the desktop path, NSE restarts the list with = while every later
                        // exchange appends.
                        hidExchAllowed.Value = "'NSE',";
                    }
                }

                if (GenericBL.ConfigManager.LBS_BSE_ON == "ON")
                {
                    if (allowedExch[((int)enumExchange.BSE).ToString()] == "ON")
                    {
                        dictExchAllowed.Add(((int)enumExchange.BSE).ToString(), "BSE");
                        hidExchAllowed.Value += "'BSE',";
                    }
                }

                if (allowedExch[((int)enumExchange.NSE_FO).ToString()] == "ON")
                {
                    dictExchAllowed.Add(((int)enumExchange.NSE_FO).ToString(), "NSEL");
                    hidExchAllowed.Value += "'NSEL',";
                }

                if (allowedExch[((int)enumExchange.MSEI_FIM).ToString()] == "ON")
                {
                    dictExchAllowed.Add(((int)enumExchange.MSEI_FIM).ToString(), "MSE-FIM");
                    hidExchAllowed.Value += "'MSE-FIM',";
                }
            }

            // MSEI_EQUITY and DSE are checked the same way for desktop and mobile requests.
            if (allowedExch[((int)enumExchange.MSEI_EQUITY).ToString()] == "ON")
            {
                dictExchAllowed.Add(((int)enumExchange.MSEI_EQUITY).ToString(), "MSE EQUITIES");
                hidExchAllowed.Value += "'MSE',";
            }

            if (allowedExch[((int)enumExchange.DSE).ToString()] == "ON")
            {
                dictExchAllowed.Add(((int)enumExchange.DSE).ToString(), "DSE");
                hidExchAllowed.Value += "'DSE',";
            }

            // Every earlier append ends in a comma, so a final item without one is always added to
            // close the list. Desktop requests always close it with 'COMBINED'; for example, NSE
            // and DSE on gives "'NSE','DSE','COMBINED'".
            if (!IsMobileRequest)
            {
                hidExchAllowed.Value += "'COMBINED'";
            }
            else
            {
                // On mobile, when both LBS switches are "OFF" and MSEI_EQUITY is "OFF", an empty
                // quoted string closes the list instead of 'COMBINED'. Starting from an empty
                // field with only NSE_FO on, the result is "'NSEL',''", so the grid-2 export
                // filter leaves out COMBINED rows in that case.
                if (GenericBL.ConfigManager.LBS_NSE_ON == "OFF" && GenericBL.ConfigManager.LBS_BSE_ON == "OFF")
                {
                    if (allowedExch[((int)enumExchange.MSEI_EQUITY).ToString()] == "OFF")
                    {
                        hidExchAllowed.Value += "''";
                    }
                    else
                    {
                        hidExchAllowed.Value += "'COMBINED'";
                    }
                }
                else
                {
                    hidExchAllowed.Value += "'COMBINED'";
                }
            }

            // Key is bound as the item value and Value as the text. ddlExchange.SelectedValue
            // therefore returns the enum integer string, or "0" for Combined, not the label.
            ddlExchange.DataSource = dictExchAllowed;
            ddlExchange.DataTextField = "Value";
            ddlExchange.DataValueField = "Key";
            ddlExchange.DataBind();
        }

        /// <summary>
        /// Emails grid 1. It binds BindStockView(1) with paging off, renders it to HTML, restores
        /// paging, and sends the HTML and table through EmailReportGrid with the subject "Stock
        /// View". Unlike export, it sets no row filter, leaves bHideScrip alone and does not check
        /// for a null table; exceptions are logged and not rethrown.
        /// </summary>
        private void FTReportGridUC1_gvEmailEvent(object sender, EventArgs e)
        {
            try
            {
                FTReportGridUC1.GridPaging = false;
                DataTable dtReport = BindStockView(1);
                FTReportGridUC1.BindReportGrid(dtReport);
                StringWriter sw = new StringWriter();
                HtmlTextWriter hw = new HtmlTextWriter(sw);
                FTReportGridUC1.ReportGrid.RenderControl(hw);
                FTReportGridUC1.GridPaging = true;
                FTReportGridUC1.EmailSubject = "Stock View";
                FTReportGridUC1.EmailReportGrid(sw, dtReport);

            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC1_gvEmailEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }

        /// <summary>
        /// Follows the same email flow for grid 2 using BindStockView(2), again with no row filter
        /// and no null check before binding.
        /// </summary>
        private void FTReportGridUC2_gvEmailEvent(object sender, EventArgs e)
        {
            try
            {
                FTReportGridUC2.GridPaging = false;
                DataTable dtReport = BindStockView(2);
                FTReportGridUC2.BindReportGrid(dtReport);
                StringWriter sw = new StringWriter();
                HtmlTextWriter hw = new HtmlTextWriter(sw);
                FTReportGridUC2.ReportGrid.RenderControl(hw);
                FTReportGridUC2.GridPaging = true;
                FTReportGridUC2.EmailSubject = "Stock View";
                FTReportGridUC2.EmailReportGrid(sw, dtReport);

            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("StockView.aspx", "FTReportGridUC2_gvEmailEvent", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
        }

        /// <summary>
        /// Fills htColumnMap, keyed by template column id as a string, with a name for each column.
        /// It first loads one of three column lists, then adds a strHid field value for each of a
        /// fixed set of ids that the list left out. The checks below treat a null lookup as an
        /// absent key, but the final four Add calls have no such check, so calling this twice on
        /// the same map without clearing it fails on a duplicate key.
        /// </summary>
        private void CreateColumnHash(Template objTemp)
        {
            string[] arrAssignedColumns = null, arrAssignedColumnsNames = null;

            // objUser is filled from the session only when no earlier code set it. The version
            // check below reads its ManagerVersion.
            if (objUser == null)
            {
                objUser = FT.SessionManager.SessionManager.GetLoggedinUser;
            }


            // Mobile requests always get the fixed two-column list, 5001 as ScripName and 76 as
            // ClosePrice, and do not read objTemp.
            if (IsMobileRequest)
            {
                string AssignedColumns = "5001|76";
                string AssignedColumnsNames = "ScripName|ClosePrice";
                arrAssignedColumns = AssignedColumns.Split("|".ToCharArray());
                arrAssignedColumnsNames = AssignedColumnsNames.Split("|".ToCharArray());
            }
            else if (objUser.ManagerVersion == "9.1.0.5+" ||
                            GenericConfigManager.MANAGER_VERSION_INTEGRATED_10X_LIST.ContainsKey(objUser.ManagerVersion)
                            )
            {
                arrAssignedColumns = objTemp.AssignedColumns.Split("|".ToCharArray());
                arrAssignedColumnsNames = objTemp.AssignedColumnNames.Split("|".ToCharArray());

            }
            else
            {
                // Any other version gets this fixed list of 28 ids and 28 names. They pair by
                // position, not by numeric order: for example, the twenty-first id "5020" pairs
                // with "CollateralPrice" and the twenty-second, "5019", with "DPCollateralQty".
                string AssignedColumns = "5001|5002|76|8|5003|5004|5005|5006|5007|5008|5009|5010|5011|5012|5013|5014|5015|5016|5017|5018|5020|5019|5021|5022|5024|5025|5026|5023";
                string AssignedColumnsNames = "ScripName|ISIN|ClosingPrice|LTP|DPAvail|DPBlock|DPFree|DPValue|RecvAvail|RecvBlock|RecvFree|RecvValue|TodayAvail|TodayBlock|TodayFree|TodayValue|TotalAvail|TotalBlock|TotalFree|TotalValue|CollateralPrice|DPCollateralQty|DPCollateralHairCut%|DPSecurityCollateral|SARCollateralQty|SARSecurityCollateral|TotalSecurityCollateral|CreditForSale";
                arrAssignedColumns = AssignedColumns.Split("|".ToCharArray());
                arrAssignedColumnsNames = AssignedColumnsNames.Split("|".ToCharArray());
            }

            // The loop walks the id array and reads the names array at the same index, so the
            // names list needs at least as many entries as the ids. Extra names are ignored, and a
            // shorter list throws IndexOutOfRangeException. A repeated id in the list also makes
            // Add fail.
            for (int index = 0; index < arrAssignedColumns.Length; index++)
            {
                htColumnMap.Add(arrAssignedColumns[index], arrAssignedColumnsNames[index]);
            }

            // From here, each fixed id that the chosen list lacked is added with the name held in
            // the matching strHid field, while ids already present keep the list's name. On the
            // fallback list, 5002 stays "ISIN" and 5030, which is absent, gets strHidAvPool. Ids
            // 5001 and 76 are never backfilled, so they appear only when the list includes them.
            if (htColumnMap[((int)enumTemplateColumns.ExchangeFlag).ToString()] == null)
            {
                htColumnMap.Add(((int)enumTemplateColumns.ExchangeFlag).ToString(), strHidExchange);
            }
            if (htColumnMap[((int)enumTemplateColumns.ScripToken).ToString()] == null)
            {
                htColumnMap.Add(((int)enumTemplateColumns.ScripToken).ToString(), strHidToken);
            }
            if (htColumnMap[((int)enumTemplateColumns.Series).ToString()] == null)
            {
                htColumnMap.Add(((int)enumTemplateColumns.Series).ToString(), strHidSeries);
            }
            if (htColumnMap[((int)enumTemplateColumns.Symbol).ToString()] == null)
            {
                htColumnMap.Add(((int)enumTemplateColumns.Symbol).ToString(), strHidSymbol);
            }

            if (htColumnMap["5002"] == null)
            {
                htColumnMap.Add("5002", strHidISIN);
            }

            if (htColumnMap["8"] == null)
            {
                htColumnMap.Add("8", strHidLTP);
            }

            if (htColumnMap["5003"] == null)
            {
                htColumnMap.Add("5003", strHidDPAvail);
            }
            if (htColumnMap["5004"] == null)
            {
                htColumnMap.Add("5004", strHidDPBlock);
            }
            if (htColumnMap["5005"] == null)
            {
                htColumnMap.Add("5005", strHidDPFree);
            }
            if (htColumnMap["5006"] == null)
            {
                htColumnMap.Add("5006", strHidDPValue);
            }

            if (htColumnMap["5007"] == null)
            {
                htColumnMap.Add("5007", strHidRecvAvail);
            }
            if (htColumnMap["5008"] == null)
            {
                htColumnMap.Add("5008", strHidRecvBlock);
            }
            if (htColumnMap["5009"] == null)
            {
                htColumnMap.Add("5009", strHidRecvFree);
            }
            if (htColumnMap["5010"] == null)
            {
                htColumnMap.Add("5010", strHidRecvValue);
            }

            if (htColumnMap["5011"] == null)
            {
                htColumnMap.Add("5011", strHidTodayAvail);
            }
            if (htColumnMap["5012"] == null)
            {
                htColumnMap.Add("5012", strHidTodayBlock);
            }
            if (htColumnMap["5013"] == null)
            {
                htColumnMap.Add("5013", strHidTodayFree);
            }
            if (htColumnMap["5014"] == null)
            {
                htColumnMap.Add("5014", strHidTodayValue);
            }

            if (htColumnMap["5015"] == null)
            {
                htColumnMap.Add("5015", strHidTotalAvail);
            }
            if (htColumnMap["5016"] == null)
            {
                htColumnMap.Add("5016", strHidTotalBlock);
            }
            if (htColumnMap["5017"] == null)
            {
                htColumnMap.Add("5017", strHidTotalFree);
            }
            if (htColumnMap["5018"] == null)
            {
                htColumnMap.Add("5018", strHidTotalValue);
            }

            if (htColumnMap["5019"] == null)
            {
                htColumnMap.Add("5019", strHidDPCollateralQty);
            }

            if (htColumnMap["5020"] == null)
            {
                htColumnMap.Add("5020", strHidCollateralPrice);
            }

            if (htColumnMap["5021"] == null)
            {
                htColumnMap.Add("5021", strHidDPCollateralHairCutPerc);
            }

            if (htColumnMap["5022"] == null)
            {
                htColumnMap.Add("5022", strHidSecurityCollateral);
            }

            if (htColumnMap["5023"] == null)
            {
                htColumnMap.Add("5023", strHidCreditForSale);
            }

            if (htColumnMap["5024"] == null)
            {
                htColumnMap.Add("5024", strHidSARCollateralQty);
            }

            if (htColumnMap["5025"] == null)
            {
                htColumnMap.Add("5025", strHidSARSecurityCollateral);
            }

            if (htColumnMap["5026"] == null)
            {
                htColumnMap.Add("5026", strHidTotalSecCollateral);
            }

            if (htColumnMap["5030"] == null)
            {
                htColumnMap.Add("5030", strHidAvPool);
            }
            if (htColumnMap["5031"] == null)
            {
                htColumnMap.Add("5031", strHidBlPool);
            }
            if (htColumnMap["5032"] == null)
            {
                htColumnMap.Add("5032", strHidFreePool);
            }
            if (htColumnMap["5033"] == null)
            {
                htColumnMap.Add("5033", strHidValuePool);
            }

            if (htColumnMap["5034"] == null)
            {
                htColumnMap.Add("5034", strHidPoolCollateralQty);
            }

            if (htColumnMap["5035"] == null)
            {
                htColumnMap.Add("5035", strHidPoolSecurityCollateral);
            }

            if (htColumnMap["5036"] == null)
            {
                htColumnMap.Add("5036", strHidPoolCollHairCutPerc);
            }

            if (htColumnMap["5037"] == null)
            {
                htColumnMap.Add("5037", strHidSARCollHairCutPerc);
            }

            if (htColumnMap["5038"] == null)
            {
                htColumnMap.Add("5038", strHidCFSHairCutPerc);
            }

            if (htColumnMap["5039"] == null)
            {
                htColumnMap.Add("5039", strHidShortSellQty);
            }

            if (htColumnMap["5041"] == null)
            {
                htColumnMap.Add("5041", strHidPoolSARHolding);
            }

            if (htColumnMap["5042"] == null)
            {
                htColumnMap.Add("5042", strHidTotalCollateralQty);
            }

            if (htColumnMap["5043"] == null)
            {
                htColumnMap.Add("5043", strHidBuyAvgPrice);
            }

            if (htColumnMap["5044"] == null)
            {
                htColumnMap.Add("5044", strHidIndicator);
            }

            if (htColumnMap["5045"] == null)
            {
                htColumnMap.Add("5045", strHidCurrentValue);
            }

            if (htColumnMap["5046"] == null)
            {
                htColumnMap.Add("5046", strHidMTMValue);
            }

            if (htColumnMap["5082"] == null)
            {
                htColumnMap.Add("5082", strHidDPPledgedQty);
            }

            if (htColumnMap["5083"] == null)
            {
                htColumnMap.Add("5083", strHidDPPledgedCollateral);
            }

            if (htColumnMap["5084"] == null)
            {
                htColumnMap.Add("5084", strHidPOOLPledgedQty);
            }

            if (htColumnMap["5085"] == null)
            {
                htColumnMap.Add("5085", strHidPOOLPledgedCollateral);
            }

            // These four keys map to themselves and are added without a presence check. A template
            // that already lists any of them as an id makes this Add throw. When the method
            // succeeds, the map always ends up holding these four entries.
            htColumnMap.Add("nSellOfToday", "nSellOfToday");
            htColumnMap.Add("nSellOfReceivables", "nSellOfReceivables");
            htColumnMap.Add("nSellOfDemat", "nSellOfDemat");
            htColumnMap.Add("nSellOfPOOL", "nSellOfPOOL");
        }

        /// <summary>
        /// Builds htColumnMapUC2 for grid 2 in the same way CreateColumnHash builds htColumnMap,
        /// using the same three list sources, the same backfilled ids and the same four fixed
        /// entries. Keeping the two maps in step means making any change to the column set in both
        /// methods.
        /// </summary>
        private void CreateColumnHashForUC2(Template objTemp)
        {
            string[] arrAssignedColumns = null, arrAssignedColumnsNames = null;

            if (objUser == null)
            {
                objUser = FT.SessionManager.SessionManager.GetLoggedinUser;
            }


            if (IsMobileRequest)
            {
                string AssignedColumns = "5001|76";
                string AssignedColumnsNames = "ScripName|ClosePrice";
                arrAssignedColumns = AssignedColumns.Split("|".ToCharArray());
                arrAssignedColumnsNames = AssignedColumnsNames.Split("|".ToCharArray());
            }
            else if (objUser.ManagerVersion == "9.1.0.5+" ||
                            GenericConfigManager.MANAGER_VERSION_INTEGRATED_10X_LIST.ContainsKey(objUser.ManagerVersion)
                            )
            {
                arrAssignedColumns = objTemp.AssignedColumns.Split("|".ToCharArray());
                arrAssignedColumnsNames = objTemp.AssignedColumnNames.Split("|".ToCharArray());

            }
            else
            {
                string AssignedColumns = "5001|5002|76|8|5003|5004|5005|5006|5007|5008|5009|5010|5011|5012|5013|5014|5015|5016|5017|5018|5020|5019|5021|5022|5024|5025|5026|5023";
                string AssignedColumnsNames = "ScripName|ISIN|ClosingPrice|LTP|DPAvail|DPBlock|DPFree|DPValue|RecvAvail|RecvBlock|RecvFree|RecvValue|TodayAvail|TodayBlock|TodayFree|TodayValue|TotalAvail|TotalBlock|TotalFree|TotalValue|CollateralPrice|DPCollateralQty|DPCollateralHairCut%|DPSecurityCollateral|SARCollateralQty|SARSecurityCollateral|TotalSecurityCollateral|CreditForSale";
                arrAssignedColumns = AssignedColumns.Split("|".ToCharArray());
                arrAssignedColumnsNames = AssignedColumnsNames.Split("|".ToCharArray());
            }

            // The same positional pairing and duplicate-key rules as in CreateColumnHash apply
            // here to htColumnMapUC2.
            for (int index = 0; index < arrAssignedColumns.Length; index++)
            {
                htColumnMapUC2.Add(arrAssignedColumns[index], arrAssignedColumnsNames[index]);
            }

            if (htColumnMapUC2[((int)enumTemplateColumns.ExchangeFlag).ToString()] == null)
            {
                htColumnMapUC2.Add(((int)enumTemplateColumns.ExchangeFlag).ToString(), strHidExchange);
            }
            if (htColumnMapUC2[((int)enumTemplateColumns.ScripToken).ToString()] == null)
            {
                htColumnMapUC2.Add(((int)enumTemplateColumns.ScripToken).ToString(), strHidToken);
            }
            if (htColumnMapUC2[((int)enumTemplateColumns.Series).ToString()] == null)
            {
                htColumnMapUC2.Add(((int)enumTemplateColumns.Series).ToString(), strHidSeries);
            }
            if (htColumnMapUC2[((int)enumTemplateColumns.Symbol).ToString()] == null)
            {
                htColumnMapUC2.Add(((int)enumTemplateColumns.Symbol).ToString(), strHidSymbol);
            }

            if (htColumnMapUC2["5002"] == null)
            {
                htColumnMapUC2.Add("5002", strHidISIN);
            }

            if (htColumnMapUC2["8"] == null)
            {
                htColumnMapUC2.Add("8", strHidLTP);
            }

            if (htColumnMapUC2["5003"] == null)
            {
                htColumnMapUC2.Add("5003", strHidDPAvail);
            }
            if (htColumnMapUC2["5004"] == null)
            {
                htColumnMapUC2.Add("5004", strHidDPBlock);
            }
            if (htColumnMapUC2["5005"] == null)
            {
                htColumnMapUC2.Add("5005", strHidDPFree);
            }
            if (htColumnMapUC2["5006"] == null)
            {
                htColumnMapUC2.Add("5006", strHidDPValue);
            }

            if (htColumnMapUC2["5007"] == null)
            {
                htColumnMapUC2.Add("5007", strHidRecvAvail);
            }
            if (htColumnMapUC2["5008"] == null)
            {
                htColumnMapUC2.Add("5008", strHidRecvBlock);
            }
            if (htColumnMapUC2["5009"] == null)
            {
                htColumnMapUC2.Add("5009", strHidRecvFree);
            }
            if (htColumnMapUC2["5010"] == null)
            {
                htColumnMapUC2.Add("5010", strHidRecvValue);
            }

            if (htColumnMapUC2["5011"] == null)
            {
                htColumnMapUC2.Add("5011", strHidTodayAvail);
            }
            if (htColumnMapUC2["5012"] == null)
            {
                htColumnMapUC2.Add("5012", strHidTodayBlock);
            }
            if (htColumnMapUC2["5013"] == null)
            {
                htColumnMapUC2.Add("5013", strHidTodayFree);
            }
            if (htColumnMapUC2["5014"] == null)
            {
                htColumnMapUC2.Add("5014", strHidTodayValue);
            }

            if (htColumnMapUC2["5015"] == null)
            {
                htColumnMapUC2.Add("5015", strHidTotalAvail);
            }
            if (htColumnMapUC2["5016"] == null)
            {
                htColumnMapUC2.Add("5016", strHidTotalBlock);
            }
            if (htColumnMapUC2["5017"] == null)
            {
                htColumnMapUC2.Add("5017", strHidTotalFree);
            }
            if (htColumnMapUC2["5018"] == null)
            {
                htColumnMapUC2.Add("5018", strHidTotalValue);
            }

            if (htColumnMapUC2["5019"] == null)
            {
                htColumnMapUC2.Add("5019", strHidDPCollateralQty);
            }

            if (htColumnMapUC2["5020"] == null)
            {
                htColumnMapUC2.Add("5020", strHidCollateralPrice);
            }

            if (htColumnMapUC2["5021"] == null)
            {
                htColumnMapUC2.Add("5021", strHidDPCollateralHairCutPerc);
            }

            if (htColumnMapUC2["5022"] == null)
            {
                htColumnMapUC2.Add("5022", strHidSecurityCollateral);
            }

            if (htColumnMapUC2["5023"] == null)
            {
                htColumnMapUC2.Add("5023", strHidCreditForSale);
            }

            if (htColumnMapUC2["5024"] == null)
            {
                htColumnMapUC2.Add("5024", strHidSARCollateralQty);
            }

            if (htColumnMapUC2["5025"] == null)
            {
                htColumnMapUC2.Add("5025", strHidSARSecurityCollateral);
            }

            if (htColumnMapUC2["5026"] == null)
            {
                htColumnMapUC2.Add("5026", strHidTotalSecCollateral);
            }

            if (htColumnMapUC2["5030"] == null)
            {
                htColumnMapUC2.Add("5030", strHidAvPool);
            }
            if (htColumnMapUC2["5031"] == null)
            {
                htColumnMapUC2.Add("5031", strHidBlPool);
            }
            if (htColumnMapUC2["5032"] == null)
            {
                htColumnMapUC2.Add("5032", strHidFreePool);
            }
            if (htColumnMapUC2["5033"] == null)
            {
                htColumnMapUC2.Add("5033", strHidValuePool);
            }

            if (htColumnMapUC2["5034"] == null)
            {
                htColumnMapUC2.Add("5034", strHidPoolCollateralQty);
            }

            if (htColumnMapUC2["5035"] == null)
            {
                htColumnMapUC2.Add("5035", strHidPoolSecurityCollateral);
            }

            if (htColumnMapUC2["5036"] == null)
            {
                htColumnMapUC2.Add("5036", strHidPoolCollHairCutPerc);
            }

            if (htColumnMapUC2["5037"] == null)
            {
                htColumnMapUC2.Add("5037", strHidSARCollHairCutPerc);
            }

            if (htColumnMapUC2["5038"] == null)
            {
                htColumnMapUC2.Add("5038", strHidCFSHairCutPerc);
            }

            if (htColumnMapUC2["5039"] == null)
            {
                htColumnMapUC2.Add("5039", strHidShortSellQty);
            }

            if (htColumnMapUC2["5041"] == null)
            {
                htColumnMapUC2.Add("5041", strHidPoolSARHolding);
            }

            if (htColumnMapUC2["5042"] == null)
            {
                htColumnMapUC2.Add("5042", strHidTotalCollateralQty);
            }

            if (htColumnMapUC2["5043"] == null)
            {
                htColumnMapUC2.Add("5043", strHidBuyAvgPrice);
            }

            if (htColumnMapUC2["5044"] == null)
            {
                htColumnMapUC2.Add("5044", strHidIndicator);
            }

            if (htColumnMapUC2["5045"] == null)
            {
                htColumnMapUC2.Add("5045", strHidCurrentValue);
            }

            if (htColumnMapUC2["5046"] == null)
            {
                htColumnMapUC2.Add("5046", strHidMTMValue);
            }

            if (htColumnMapUC2["5082"] == null)
            {
                htColumnMapUC2.Add("5082", strHidDPPledgedQty);
            }

            if (htColumnMapUC2["5083"] == null)
            {
                htColumnMapUC2.Add("5083", strHidDPPledgedCollateral);
            }

            if (htColumnMapUC2["5084"] == null)
            {
                htColumnMapUC2.Add("5084", strHidPOOLPledgedQty);
            }

            if (htColumnMapUC2["5085"] == null)
            {
                htColumnMapUC2.Add("5085", strHidPOOLPledgedCollateral);
            }

            htColumnMapUC2.Add("nSellOfToday", "nSellOfToday");
            htColumnMapUC2.Add("nSellOfReceivables", "nSellOfReceivables");
            htColumnMapUC2.Add("nSellOfDemat", "nSellOfDemat");
            htColumnMapUC2.Add("nSellOfPOOL", "nSellOfPOOL");
        }

        #endregion
    }
}
