using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using FT.GenericBL;
using FT.GenericDA;

namespace FT.TradingBL
{
    public static class Reports
    {
        // Ids of the token, the prices and the percentages: a COMBINED row takes these, like any
        // text, from one of its exchange rows instead of summing them.
        private const string strNotSummedIds = "|7|8|76|5020|5021|5036|5037|5038|5043|";

        /// <summary>The sell-off choices, columns SellOfStock and Value, from the OM database.</summary>
        public static DataTable GetSellOffStock(string strOMConString, string strManagerVersion)
        {
            return DBHelper.GetDataTable(strOMConString, "SELECT SellOfStock, Value FROM SellOffStock ORDER BY SortOrder");
        }

        /// <summary>
        /// Records a request of iRequestType for the RMS, with its queue path, in the OM database's
        /// request table. Returns "Y", or "N" when the request can't be recorded.
        /// </summary>
        public static string GenerateRMSQSRequest(string strOMConString, int iUserId, int iGroupId, string strUserCode, string strGroupCode,
            int iRequestType, string strQueuePath, string strManagerVersion, string strRemarks)
        {
            try
            {
                DBHelper.ExecuteNonQuery(strOMConString,
                    "INSERT INTO RMSRequest (UserId, GroupId, UserCode, GroupCode, RequestType, QueuePath, ManagerVersion, Remarks, RequestTime) VALUES (?, ?, ?, ?, ?, ?, ?, ?, datetime('now'))",
                    iUserId, iGroupId, strUserCode, strGroupCode, iRequestType, strQueuePath, strManagerVersion, strRemarks);
                return "Y";
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("Reports", "GenerateRMSQSRequest", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                return "N";
            }
        }

        /// <summary>
        /// The user's RMS stock snapshot rows for iExchange (0: every exchange) that match strSymbol
        /// and strISIN when these are given, in the columns of dtTemplate, copied by column id, followed
        /// by one COMBINED row per ISIN that sums the quantity and value columns of those rows.
        /// </summary>
        public static DataTable GetStockView(string strOMConString, int iUserId, int iGroupId, int iExchange, string strSymbol, string strISIN,
            DataTable dtTemplate, string strManagerVersion, string strOFConString, int iGrid, string strParam1, string strParam2)
        {
            DataTable dtSnapshot = DBHelper.GetDataTable(strOMConString,
                "SELECT * FROM RMSStockSnapshot WHERE UserId = ? AND (? = 0 OR ExchangeId = ?) AND (? = '' OR \"31\" = ?) AND (? = '' OR \"5002\" = ?) ORDER BY \"5001\", ExchangeId",
                iUserId, iExchange, iExchange, strSymbol, strSymbol, strISIN, strISIN);

            DataTable dtStockView = dtTemplate.Clone();
            Dictionary<string, DataRow> dictCombined = new Dictionary<string, DataRow>();
            foreach (DataRow drSnapshot in dtSnapshot.Rows)
            {
                DataRow drStock = dtStockView.NewRow();
                foreach (DataColumn dcStock in dtStockView.Columns)
                {
                    if (dtSnapshot.Columns.Contains(dcStock.ColumnName))
                    {
                        drStock[dcStock] = drSnapshot[dcStock.ColumnName];
                    }
                }
                dtStockView.Rows.Add(drStock);

                string strISINKey = Convert.ToString(drStock["5002"]);
                DataRow drCombined;
                if (!dictCombined.TryGetValue(strISINKey, out drCombined))
                {
                    drCombined = dtStockView.NewRow();
                    drCombined.ItemArray = drStock.ItemArray;
                    drCombined[((int)enumTemplateColumns.ExchangeFlag).ToString()] = "COMBINED";
                    dictCombined.Add(strISINKey, drCombined);
                    continue;
                }
                foreach (DataColumn dcStock in dtStockView.Columns)
                {
                    decimal dSum, dValue;
                    if (strNotSummedIds.IndexOf("|" + dcStock.ColumnName + "|") == -1
                        && decimal.TryParse(Convert.ToString(drCombined[dcStock]), NumberStyles.Number, CultureInfo.InvariantCulture, out dSum)
                        && decimal.TryParse(Convert.ToString(drStock[dcStock]), NumberStyles.Number, CultureInfo.InvariantCulture, out dValue))
                    {
                        drCombined[dcStock] = (dSum + dValue).ToString(CultureInfo.InvariantCulture);
                    }
                }
            }
            foreach (DataRow drCombined in dictCombined.Values)
            {
                dtStockView.Rows.Add(drCombined);
            }
            return dtStockView;
        }
    }
}
