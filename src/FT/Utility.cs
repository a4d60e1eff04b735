using System.Text.RegularExpressions;
using System.Web;

namespace FT
{
    public static class Utility
    {
        /// <summary>True for a phone's user agent.</summary>
        public static bool IsMobileDevice()
        {
            return Regex.IsMatch(HttpContext.Current.Request.UserAgent ?? "", "iPhone|iPod|Android.*Mobile|Windows Phone|BlackBerry|Opera Mini", RegexOptions.IgnoreCase);
        }

        /// <summary>True for a tablet's user agent.</summary>
        public static bool IsTabletDevice()
        {
            return Regex.IsMatch(HttpContext.Current.Request.UserAgent ?? "", "iPad|Tablet|Android(?!.*Mobile)", RegexOptions.IgnoreCase);
        }

        /// <summary>The link tag of the site's stylesheet css/strName.css.</summary>
        public static string IncludeCSS(string strName)
        {
            return "<link href=\"" + VirtualPathUtility.ToAbsolute("~/css/" + strName + ".css") + "\" rel=\"stylesheet\" type=\"text/css\" />";
        }
    }
}
