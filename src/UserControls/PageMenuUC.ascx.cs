using System.Web.UI;
using System.Web.UI.WebControls;

namespace FT
{
    /// <summary>The page menu bar; the menus themselves belong to the wider site.</summary>
    public class PageMenuUC : UserControl
    {
        protected Panel pnlPageMenu;
        protected Label lblPageMenu;

        /// <summary>Shows the page menu of the group strGroup.</summary>
        public void CreatePageMenu(string strGroup)
        {
            lblPageMenu.Text = strGroup;
            pnlPageMenu.Visible = true;
        }
    }
}
