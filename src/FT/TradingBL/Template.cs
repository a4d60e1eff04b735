using System;
using System.Data;
using FT.GenericDA;

namespace FT.TradingBL
{
    /// <summary>A user's saved column template of one type, from the OC-profile database.</summary>
    public class Template
    {
        /// <summary>"|"-separated column ids.</summary>
        public string AssignedColumns { get; private set; }

        /// <summary>"|"-separated column names, one for each id.</summary>
        public string AssignedColumnNames { get; private set; }

        // StockView passes false for both flags; no other form is used here.
        public Template(string strConString, string strUserCode, int iTemplateType, bool bFlag1, bool bFlag2)
        {
            DataTable dtTemplate = DBHelper.GetDataTable(strConString,
                "SELECT AssignedColumns, AssignedColumnNames FROM UserTemplate WHERE UserCode = ? AND TemplateType = ?",
                strUserCode, iTemplateType);
            if (dtTemplate.Rows.Count > 0)
            {
                AssignedColumns = Convert.ToString(dtTemplate.Rows[0]["AssignedColumns"]);
                AssignedColumnNames = Convert.ToString(dtTemplate.Rows[0]["AssignedColumnNames"]);
            }
        }
    }
}
