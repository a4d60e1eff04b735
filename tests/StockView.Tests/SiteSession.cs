/*
 * Drives the running site over HTTP as a browser would. A cookie-keeping HttpClient holds the
 * session between requests, and the constructor signs in and loads the page. Post rebuilds the
 * form from Page, the last HTML page received. Send is the only way to the network, and it decides
 * which responses replace Page.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace StockView.Tests;

/// <summary>
/// One browser session on the running site (test.sh starts it): signs in through the sign-in stand-in,
/// opens StockView.aspx and posts the page's form back as a browser would.
/// </summary>
public class SiteSession
{
    /// <summary>
    /// From the test build folder
    /// (tests/StockView.Tests/bin/&lt;configuration&gt;/&lt;framework&gt;), five levels up is the
    /// repository root, so this reaches the site's App_Data, where the error log and mail files are
    /// written.
    /// </summary>
    public static readonly string AppData = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../src/App_Data"));
    /// <summary>
    /// Contains "iPhone", which Utility.IsMobileDevice matches and IsTabletDevice does not.
    /// </summary>
    public const string Phone = "Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) AppleWebKit/605.1.15 Mobile/15E148";

    private readonly HttpClient client;
    public HttpResponseMessage Response;
    public string Body;
    public string Page;

    public SiteSession(string userCode, string userAgent = "Mozilla/5.0 (X11; Linux x86_64)")
    {
        // Redirects are not followed, so a 302 stays visible in Response; this is also why the
        // constructor requests StockView.aspx itself after signing in.
        client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        {
            BaseAddress = new Uri(Environment.GetEnvironmentVariable("STOCKVIEW_URL") ?? "http://127.0.0.1:8080/")
        };
        client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
        // A null code skips sign-in, so the session has no user.
        if (userCode != null)
            Send(new HttpRequestMessage(HttpMethod.Get, "SignIn.aspx?UserCode=" + userCode));
        Send(new HttpRequestMessage(HttpMethod.Get, "StockView.aspx"));
    }

    /// <summary>Posts the form with its current values, changed or added by the name/value pairs.</summary>
    public string Post(params string[] namesAndValues)
    {
        var form = new Dictionary<string, string>();
        // Only hidden and text inputs are collected, which includes ASP.NET's view state fields;
        // buttons are not, so the caller names the clicked one, as "btnSubmit", "Submit".
        foreach (Match input in Regex.Matches(Page, "<input [^>]*type=\"(hidden|text)\"[^>]*>"))
            form[Attribute(input.Value, "name")] = WebUtility.HtmlDecode(Attribute(input.Value, "value"));
        foreach (Match select in Regex.Matches(Page, "<select name=\"(\\w+)\".*?</select>", RegexOptions.Singleline))
        {
            Match option = Regex.Match(select.Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
            // With no selected option, the first option's value is sent, as a browser does.
            form[select.Groups[1].Value] = option.Success ? option.Groups[1].Value : Regex.Match(select.Value, "value=\"([^\"]*)\"").Groups[1].Value;
        }
        // Pairs come name first, and each one overrides the collected value of that name.
        for (int i = 0; i < namesAndValues.Length; i += 2)
            form[namesAndValues[i]] = namesAndValues[i + 1];
        return Send(new HttpRequestMessage(HttpMethod.Post, "StockView.aspx") { Content = new FormUrlEncodedContent(form) });
    }

    private string Send(HttpRequestMessage request)
    {
        Response = client.Send(request);
        Body = Response.Content.ReadAsStringAsync().Result;
        // Redirects, errors and attachment downloads leave Page as it was, so a Post after an
        // export still posts the last real form.
        if (Response.StatusCode == HttpStatusCode.OK && Response.Content.Headers.ContentDisposition == null)
            Page = Body;
        return Body;
    }

    private static string Attribute(string tag, string name)
    {
        return Regex.Match(tag, " " + name + "=\"([^\"]*)\"").Groups[1].Value;
    }

    /// <summary>The shown rows of a grid (header first) as cell texts, pager left out.</summary>
    public static List<string[]> Grid(string html, int grid)
    {
        // A grid that is not on the page gives an empty match and so an empty list; a row holding
        // a nested table is the pager and is dropped.
        Match table = Regex.Match(html, "id=\"FTReportGridUC" + grid + "_gvReport\".*?</table>\\s*</div>", RegexOptions.Singleline);
        return Regex.Matches(table.Value, "<tr>(.*?)</tr>", RegexOptions.Singleline)
            .Where(row => !row.Value.Contains("<table"))
            .Select(row => Regex.Matches(row.Value, "<t[hd][^>]*>(.*?)</t[hd]>", RegexOptions.Singleline)
                .Select(cell => WebUtility.HtmlDecode(Regex.Replace(cell.Groups[1].Value, "<[^>]+>", "")).Trim()).ToArray())
            .ToList();
    }

    public List<string[]> Grid(int grid) => Grid(Page, grid);

    /// <summary>The value=text pairs of a drop-down list.</summary>
    public string[] Options(string select)
    {
        string list = Regex.Match(Page, "<select name=\"" + select + "\".*?</select>", RegexOptions.Singleline).Value;
        return Regex.Matches(list, "value=\"([^\"]*)\">([^<]*)<").Select(m => m.Groups[1].Value + "=" + WebUtility.HtmlDecode(m.Groups[2].Value)).ToArray();
    }
}
