using System.Web;
using FT.TradingBL;

namespace FT.SessionManager
{
    public static class SessionManager
    {
        /// <summary>The signed-in user from the session, or null.</summary>
        public static User GetLoggedinUser
        {
            get { return HttpContext.Current.Session["LoggedinUser"] as User; }
        }
    }
}
