using System.Collections.Generic;

namespace FT.TradingBL
{
    public static class CommonMethods
    {
        /// <summary>A JavaScript array literal of the ids whose value is "ON", such as ['1','8'].</summary>
        public static string ReturnLoginAllowedArray(Dictionary<string, string> dictAllowed)
        {
            List<string> listIds = new List<string>();
            foreach (KeyValuePair<string, string> kvp in dictAllowed)
            {
                if (kvp.Value == "ON")
                {
                    listIds.Add("'" + kvp.Key + "'");
                }
            }
            return "[" + string.Join(",", listIds) + "]";
        }
    }
}
