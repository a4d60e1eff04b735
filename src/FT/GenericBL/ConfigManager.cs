using System.Collections.Generic;
using System.Web.Configuration;

namespace FT.GenericBL
{
    /// <summary>Page settings from web.config's appSettings.</summary>
    public static class ConfigManager
    {
        public static string STOCKVIEW_DISCLAIMER_TEXT { get { return WebConfigurationManager.AppSettings["STOCKVIEW_DISCLAIMER_TEXT"]; } }
        public static string LBS_NSE_ON { get { return WebConfigurationManager.AppSettings["LBS_NSE_ON"]; } }
        public static string LBS_BSE_ON { get { return WebConfigurationManager.AppSettings["LBS_BSE_ON"]; } }
    }

    /// <summary>Site-wide settings from web.config's appSettings.</summary>
    public static class GenericConfigManager
    {
        /// <summary>"ON" writes the stack trace of a logged exception.</summary>
        public static string EXCEPTION_STACKTRACE_STATUS { get { return WebConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; } }

        /// <summary>The manager versions, comma-separated in the setting, that use the user's own template.</summary>
        public static Dictionary<string, string> MANAGER_VERSION_INTEGRATED_10X_LIST
        {
            get
            {
                Dictionary<string, string> dictVersions = new Dictionary<string, string>();
                foreach (string strVersion in WebConfigurationManager.AppSettings["MANAGER_VERSION_INTEGRATED_10X_LIST"].Split(','))
                {
                    dictVersions[strVersion.Trim()] = strVersion.Trim();
                }
                return dictVersions;
            }
        }
    }
}
