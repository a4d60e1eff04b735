using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace FT
{
    public partial class StockView
    {
        protected Label lblDisclaimer;
        protected DropDownList cmbSellStock;
        protected DropDownList ddlExchange;
        protected HtmlInputText txtSymbol;
        protected HtmlInputText txtISINCode;
        protected HtmlInputHidden hidISIN;
        protected HtmlInputHidden hidExchAllowed;
        protected HtmlGenericControl ocDiv1;
        protected FTReportGridUC FTReportGridUC1;
        protected FTReportGridUC FTReportGridUC2;
        protected PageMenuUC PUC1;
    }
}
