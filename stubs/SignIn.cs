// STAND-IN for the wider site's sign-in service, which is not rebuilt here. SignIn.aspx?UserCode=CODE
// looks the code up in the stand-in's own user list (table StubUser, stubs/demo.sql), puts that
// FT.TradingBL.User into the session where FT.SessionManager.SessionManager.GetLoggedinUser reads it,
// and opens StockView.aspx. Registered as a handler in web.config.
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using FT.GenericDA;
using FT.TradingBL;

namespace FT.Stubs
{
    public class SignIn : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string strOMConString = WebConfigurationManager.ConnectionStrings["OMConString"].ConnectionString;
            DataTable dtUser = DBHelper.GetDataTable(strOMConString, "SELECT * FROM StubUser WHERE UserCode = ?", context.Request["UserCode"] ?? "");
            if (dtUser.Rows.Count == 0)
            {
                context.Response.ContentType = "text/plain";
                context.Response.Write("Unknown user code: nobody is signed in.");
                return;
            }
            DataRow drUser = dtUser.Rows[0];
            context.Session["LoggedinUser"] = new User
            {
                UserId = (int)(long)drUser["UserId"],
                GroupId = (int)(long)drUser["GroupId"],
                UserCode = (string)drUser["UserCode"],
                GroupCode = (string)drUser["GroupCode"],
                ManagerVersion = (string)drUser["ManagerVersion"],
                EmailId = (string)drUser["EmailId"],
                LoginAllowed = ReadMap((string)drUser["LoginAllowed"]),
                ExchangesAllowed = ReadMap((string)drUser["ExchangesAllowed"]),
                UserInfo = new UserInfo
                {
                    OMConString = strOMConString,
                    OFConString = WebConfigurationManager.ConnectionStrings["OFConString"].ConnectionString,
                    OCProfileDBConString = WebConfigurationManager.ConnectionStrings["OCProfileDBConString"].ConnectionString,
                    RMSMsmqpath = WebConfigurationManager.AppSettings["RMS_MSMQ_PATH"]
                }
            };
            context.Response.Redirect("~/StockView.aspx");
        }

        // "1:ON,8:OFF" -> { "1": "ON", "8": "OFF" }
        private static Dictionary<string, string> ReadMap(string strMap)
        {
            Dictionary<string, string> dictMap = new Dictionary<string, string>();
            foreach (string strPair in strMap.Split(','))
            {
                string[] arrPair = strPair.Split(':');
                dictMap.Add(arrPair[0], arrPair[1]);
            }
            return dictMap;
        }
    }
}
