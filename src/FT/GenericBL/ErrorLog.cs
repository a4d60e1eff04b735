using System;
using System.IO;
using System.Web.Configuration;
using System.Web.Hosting;

namespace FT.GenericBL
{
    public static class ErrorLog
    {
        /// <summary>
        /// Appends a dated line with the page, the method and the message to the file named by the
        /// ERROR_LOG_PATH setting, followed by the stack trace when strStackTraceStatus is "ON".
        /// </summary>
        public static void WriteLog(string strPage, string strMethod, string strStackTraceStatus, Exception ex)
        {
            string strLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + strPage + " | " + strMethod + " | " + ex.Message + Environment.NewLine;
            if (strStackTraceStatus == "ON")
            {
                strLine += ex.StackTrace + Environment.NewLine;
            }
            File.AppendAllText(HostingEnvironment.MapPath(WebConfigurationManager.AppSettings["ERROR_LOG_PATH"]), strLine);
        }
    }
}
