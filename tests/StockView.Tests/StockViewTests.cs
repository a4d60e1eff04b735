/*
 * Runs end-to-end checks against the live site. Each test opens a SiteSession as one of the seeded
 * user codes (U10X, U9, UOFF, UNOTPL) or with none. It then checks the rendered page, an export
 * download, a mail file or the error log. LogAfter and MailAfter find what an action wrote by
 * comparing App_Data before and after it. This works only because the tests of this class do not
 * overlap.
 */
using System.Net;
using Xunit;

namespace StockView.Tests;

// One test a job of shared/JOBS.md, then the rules they rest on. The site is the one test.sh starts,
// with the stand-in data of stubs/demo.sql. Tests of one class run one after another.
public class StockViewTests
{
    private const string Reliance = "INE002A01018";

    private static string[] Headers(List<string[]> grid) => grid[0];
    private static List<string[]> Rows(List<string[]> grid) => grid.Skip(1).ToList();
    /// <summary>
    /// Single fails the test when no row, or more than one row, has that first cell.
    /// </summary>
    private static string[] Row(List<string[]> grid, string scrip) => Rows(grid).Single(r => r[0] == scrip);

    private static string LogAfter(Action action)
    {
        string log = Path.Combine(SiteSession.AppData, "ErrorLog.txt");
        // The file's length before the action marks where the new text starts; a missing file
        // counts as empty, so nothing logged gives "".
        long before = File.Exists(log) ? new FileInfo(log).Length : 0;
        action();
        return File.Exists(log) ? File.ReadAllText(log).Substring((int)before) : "";
    }

    private static string MailAfter(Action action)
    {
        string folder = Path.Combine(SiteSession.AppData, "Mail");
        var before = Directory.GetFiles(folder).ToHashSet();
        action();
        // Single demands exactly one new file in the mail folder: none means no mail was written,
        // and two mean another send got in.
        return File.ReadAllText(Directory.GetFiles(folder).Single(f => !before.Contains(f)));
    }

    [Fact]
    public void Job1_SignedInShowsDisclaimerChoicesExchangesAndCombinedRows()
    {
        var site = new SiteSession("U10X");

        Assert.Contains("Disclaimer: holdings are as reported by the RMS", site.Page);
        Assert.Equal(new[] { "TODAYFREE=Sell of Today's stock", "RECVFREE=Sell of Receivable stock", "DPFREE=Sell of DP stock", "POOLFREE=Sell of POOL stock" }, site.Options("cmbSellStock"));
        Assert.Equal(new[] { "0=Combined", "1=NSE", "8=BSE", "256=NSEL", "1024=MSE-FIM", "512=MSE EQUITIES", "2048=DSE" }, site.Options("ddlExchange"));
        var grid = site.Grid(1);
        Assert.Equal(new[] { "Company", "ISIN Code", "Close Rate", "Holding", "Blocked", "Free Holding", "Holding Value" }, Headers(grid));
        // Seven ISIN rows exist, but the grid shows pages of five; the last two appear on page 2
        // (Job9) or in an export (Job5). The RELIANCE numbers below are holding 210 =
        // 10+20+30+50+40+60 over its six exchange rows (Job6), free 208 = 210 − 2, and value
        // 525105.00 = 210 × 2500.50.
        Assert.Equal(5, Rows(grid).Count);
        // RELIANCE on six exchanges: quantities and values summed, the price taken from one row.
        Assert.Equal(new[] { "RELIANCE INDUSTRIES", Reliance, "2500.50", "210", "2", "208", "525105.00" }, Row(grid, "RELIANCE INDUSTRIES"));
    }

    [Fact]
    public void Job2_NotSignedInShowsNoDataAndNoError()
    {
        // The whole visit without a user runs inside LogAfter, so any exception that the page
        // catches and logs shows up as text and fails the last assertion.
        string log = LogAfter(() =>
        {
            var site = new SiteSession(null);
            Assert.Equal(HttpStatusCode.OK, site.Response.StatusCode);
            Assert.Contains("id=\"btnSubmit\"", site.Page);
            Assert.Empty(site.Grid(1));
            Assert.DoesNotContain("<option", site.Page);
        });
        Assert.Equal("", log);
    }

    [Fact]
    public void Job3_SubmitAndRefreshShowOnlyMatchingHoldings()
    {
        var site = new SiteSession("U10X");

        // Filters on BSE (8) and on the symbol in lower case; TCS still comes back with 21 held, 2
        // blocked, 19 free and 81900.00 = 21 × 3900.00.
        site.Post("ddlExchange", "8", "txtSymbol", "tcs", "btnSubmit", "Submit");
        var grid = site.Grid(1);
        Assert.Single(Rows(grid));
        Assert.Equal(new[] { "TATA CONSULTANCY", "INE467B01029", "3900.00", "21", "2", "19", "81900.00" }, Rows(grid)[0]);

        // The symbol is cleared and the exchange set back to 0, which GetStockView's query treats
        // as every exchange, so only the ISIN, given in lower case, filters.
        site.Post("ddlExchange", "0", "txtSymbol", "", "txtISINCode", "ine154a01025", "btnRefresh", "Refresh");
        Assert.Equal("ITC", Rows(site.Grid(1)).Single()[0]);
    }

    [Fact]
    public void Job4_DrillDownShowsTheIsinPerExchangeUntilSubmit()
    {
        var site = new SiteSession("U10X");
        Assert.Contains("<a href=\"javascript:ShowStock('" + Reliance + "')\">RELIANCE INDUSTRIES</a>", site.Page);
        Assert.Contains("<div id=\"ocDiv1\" style=\"display:none\">", site.Page);

        // The drill-down is reached by posting the ISIN in hidISIN together with the btnSV button.
        site.Post("hidISIN", Reliance, "btnSV", "Show");
        Assert.Contains("<div id=\"ocDiv1\" style=\"display:block\">", site.Page);
        var grid = site.Grid(2);
        Assert.Equal(5, Rows(grid).Count);
        Assert.All(Rows(grid), r => Assert.Equal(Reliance, r[1]));
        // Only five of the seven drill-down rows (six exchange rows and the COMBINED one) fit the
        // first page; Job6 and Job9 show the other two, 60 and 210.
        Assert.Equal(new[] { "10", "20", "30", "50", "40" }, Rows(grid).Select(r => r[3]));
        Assert.Equal(5, Rows(site.Grid(1)).Count);

        site.Post("btnSubmit", "Submit");
        Assert.Contains("<div id=\"ocDiv1\" style=\"display:none\">", site.Page);
    }

    [Fact]
    public void Job5_ExportFirstGridDownloadsAllCombinedRows()
    {
        var site = new SiteSession("U10X");
        // An image button posts its click point as name.x and name.y, so any coordinates trigger
        // the export.
        string xls = site.Post("FTReportGridUC1$imgExport.x", "4", "FTReportGridUC1$imgExport.y", "4");

        Assert.Equal("attachment; filename=StockView.xls", site.Response.Content.Headers.GetValues("Content-Disposition").Single());
        // The download holds the grid alone, without the page's form or the ShowStock links, and
        // all seven rows rather than the five of the shown page.
        Assert.DoesNotContain("<form", xls);
        Assert.DoesNotContain("ShowStock", xls);
        var grid = SiteSession.Grid(xls, 1);
        Assert.Equal(7, Rows(grid).Count);
        Assert.Equal("525105.00", Row(grid, "RELIANCE INDUSTRIES")[6]);
    }

    [Fact]
    public void Job6_ExportSecondGridDownloadsTheIsinRows()
    {
        var site = new SiteSession("U10X");
        site.Post("hidISIN", Reliance, "btnSV", "Show");
        string xls = site.Post("FTReportGridUC2$imgExport.x", "4", "FTReportGridUC2$imgExport.y", "4");

        Assert.Equal("attachment; filename=StockView.xls", site.Response.Content.Headers.GetValues("Content-Disposition").Single());
        // The six exchange rows add up to the COMBINED row: 10+20+30+50+40+60 = 210.
        Assert.Equal(new[] { "10", "20", "30", "50", "40", "60", "210" }, Rows(SiteSession.Grid(xls, 2)).Select(r => r[3]));
    }

    [Fact]
    public void Job7_EmailFirstGridToTheUser()
    {
        var site = new SiteSession("U10X");
        // btnEmail is a plain button, posted by its name and caption; the message is read back as
        // the one new file in the folder MailAfter watches.
        string mail = MailAfter(() => site.Post("FTReportGridUC1$btnEmail", "E-mail"));

        // The recipient is the signed-in user's EmailId, and the subject is the grid's
        // EmailSubject.
        Assert.Contains("To: u10x@example.com", mail);
        Assert.Contains("Subject: Stock View", mail);
        Assert.Equal(7, Rows(SiteSession.Grid(mail, 1)).Count);
    }

    [Fact]
    public void Job8_EmailSecondGridToTheUser()
    {
        var site = new SiteSession("U10X");
        site.Post("hidISIN", "INE154A01025", "btnSV", "Show");
        string mail = MailAfter(() => site.Post("FTReportGridUC2$btnEmail", "E-mail"));

        Assert.Contains("Subject: Stock View", mail);
        // ITC is held on two exchanges, so its COMBINED row is 14 + 24 = 38.
        Assert.Equal(new[] { "14", "24", "38" }, Rows(SiteSession.Grid(mail, 2)).Select(r => r[3]));
    }

    [Fact]
    public void Job9_PageEachGrid()
    {
        var site = new SiteSession("U10X");
        // A GridView pager link posts back with __EVENTTARGET set to the grid's unique id and
        // __EVENTARGUMENT "Page$2", with the page counted from 1; page 2 holds the last two of the
        // seven rows.
        site.Post("__EVENTTARGET", "FTReportGridUC1$gvReport", "__EVENTARGUMENT", "Page$2");
        Assert.Equal(new[] { "TATA CONSULTANCY", "WIPRO" }, Rows(site.Grid(1)).Select(r => r[0]));

        site.Post("hidISIN", Reliance, "btnSV", "Show");
        site.Post("__EVENTTARGET", "FTReportGridUC2$gvReport", "__EVENTARGUMENT", "Page$2");
        // Page 2 of the drill-down holds the sixth exchange row and the COMBINED row.
        Assert.Equal(new[] { "60", "210" }, Rows(site.Grid(2)).Select(r => r[3]));
    }

    [Fact]
    public void Job10_BackRedirectsToTheMenuPage()
    {
        var site = new SiteSession("U10X");
        site.Post("btnBack", "Back");

        Assert.Equal(HttpStatusCode.Found, site.Response.StatusCode);
        // Because redirects are not followed, the 302 and its Location header stay available to
        // check.
        Assert.Equal("/LBS/NetNetM.aspx?MenuId=506&Page=General", site.Response.Headers.Location.OriginalString);
    }

    [Fact]
    public void Job11_OtherManagerVersionUsesTheFixedColumnList()
    {
        // U9 has the same saved template as U10X, but its version is not in MANAGER_VERSION_INTEGRATED_10X_LIST.
        var headers = Headers(new SiteSession("U9").Grid(1));

        // Take(9) checks only the first nine headers; the fixed list continues past them, as the
        // next assertion shows.
        Assert.Equal(new[] { "Scrip Name", "ISIN", "Closing Price", "Total Avail", "Total Block", "Total Free", "Total Value", "LTP", "DP Avail" }, headers.Take(9));
        Assert.Contains("Credit For Sale", headers);
        Assert.DoesNotContain("Company", headers);
    }

    [Fact]
    public void Job12_PhoneGetsMenuShortLabelsAndExchangeRows()
    {
        var site = new SiteSession("U10X", SiteSession.Phone);

        Assert.Contains("<span id=\"PUC1_lblPageMenu\">Reports</span>", site.Page);
        Assert.Contains("8=BSE", site.Options("ddlExchange"));
        var grid = site.Grid(1);
        // On a phone, the grid shows five short headers and no ISIN column; index 2 is T. Avail,
        // where ITC's exchange rows show 14 and 24.
        Assert.Equal(new[] { "Scrip Name", "Close Price", "T. Avail", "T. Block", "T. Free" }, Headers(grid));
        // ITC is held on NSE and BSE: both exchange rows are listed.
        Assert.Equal(new[] { "14", "24" }, Rows(grid).Where(r => r[0] == "ITC").Select(r => r[2]));

        site.Post("hidISIN", Reliance, "btnSV", "Show");
        Assert.Equal(new[] { "Scrip Name", "Close Price", "T. Avail", "T. Block", "T. Free" }, Headers(site.Grid(2)));
    }

    [Fact]
    public void Job13_FailureIsLoggedAndThePageRenders()
    {
        // UNOTPL has no saved template: building the grid fails.
        SiteSession site = null;
        // site is assigned inside the lambda so that it can be checked after LogAfter returns.
        string log = LogAfter(() => site = new SiteSession("UNOTPL"));

        Assert.Equal(HttpStatusCode.OK, site.Response.StatusCode);
        Assert.Contains("Disclaimer: holdings", site.Page);
        // Matches the page, method and message parts of ErrorLog.WriteLog's line and skips the
        // date in front. Template leaves both of its properties null when UserTemplate has no row
        // for the user.
        Assert.Contains("| StockView.aspx | BindStockView | Object reference not set", log);
        // WriteLog adds the stack trace only when EXCEPTION_STACKTRACE_STATUS is "ON", so this
        // assertion depends on that setting.
        Assert.Contains("at FT.StockView.BindStockView", log);
    }

    [Fact]
    public void Job14_HeadersAreLookedUpForTheCulture()
    {
        var headers = Headers(new SiteSession("U9").Grid(1));

        // ClosingPrice and DPCollateralHairCut% have entries; ISIN and LTP have none and stay.
        Assert.Contains("Closing Price", headers);
        Assert.Contains("DP Collateral Hair Cut %", headers);
        // GetCultureSpecificNames returns the given name when ColumnNames.resx has no entry for
        // it, which keeps LTP as it is.
        Assert.Contains("LTP", headers);
        Assert.DoesNotContain("ClosingPrice", headers);
    }

    [Fact]
    public void ExchangesSwitchedOffAreNeitherListedNorShown()
    {
        var site = new SiteSession("UOFF");
        // UOFF's switched-off exchanges, BSE 8, NSE_FO 256 and MSEI_FIM 1024, are missing from the
        // list.
        Assert.Equal(new[] { "0=Combined", "1=NSE", "512=MSE EQUITIES", "2048=DSE" }, site.Options("ddlExchange"));

        // RELIANCE is held on all six exchanges; NSE, MSE and DSE rows and the COMBINED row are shown.
        site.Post("hidISIN", Reliance, "btnSV", "Show");
        // The COMBINED row still reads 210, the sum over all six exchange rows
        // (10+20+30+50+40+60), although three of those rows are not shown.
        Assert.Equal(new[] { "10", "50", "60", "210" }, Rows(site.Grid(2)).Select(r => r[3]));
    }
}
