using System.Collections.Generic;

namespace FT.TradingBL
{
    /// <summary>The signed-in trading user, kept in the session.</summary>
    public class User
    {
        public int UserId { get; set; }
        public int GroupId { get; set; }
        public string UserCode { get; set; }
        public string GroupCode { get; set; }
        public string ManagerVersion { get; set; }
        public string EmailId { get; set; }

        /// <summary>Numeric exchange id, as a string, to "ON" or "OFF".</summary>
        public Dictionary<string, string> LoginAllowed { get; set; }
        public Dictionary<string, string> ExchangesAllowed { get; set; }

        public UserInfo UserInfo { get; set; }
    }

    public class UserInfo
    {
        public string OMConString { get; set; }
        public string OFConString { get; set; }
        public string OCProfileDBConString { get; set; }
        public string RMSMsmqpath { get; set; }
    }
}
