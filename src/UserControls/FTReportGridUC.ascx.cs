using System;
using System.Data;
using System.IO;
using System.Net.Configuration;
using System.Net.Mail;
using System.Web.Configuration;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FT
{
    /// <summary>
    /// A report grid whose columns come from the bound table (header texts are the column names), with
    /// an export and an e-mail button. The page that holds it does the work through the events.
    /// </summary>
    public class FTReportGridUC : UserControl
    {
        protected GridView gvReport;

        public event EventHandler<GridViewRowEventArgs> gvRowEvent;
        public event EventHandler<GridViewPageEventArgs> gvPageEvent;
        public event EventHandler<ImageClickEventArgs> gvExportEvent;
        public event EventHandler<EventArgs> gvEmailEvent;

        public GridView ReportGrid { get { return gvReport; } }
        public bool GridPaging { get { return gvReport.AllowPaging; } set { gvReport.AllowPaging = value; } }
        public int BorderWidth { set { gvReport.BorderWidth = Unit.Pixel(value); } }
        public bool ExcelClick { get; set; }
        public string EmailSubject { get; set; }

        public void BindReportGrid(DataTable dtReport)
        {
            gvReport.DataSource = dtReport;
            gvReport.DataBind();
        }

        public void ReportGridPageChange(DataTable dtReport, int iPageIndex)
        {
            gvReport.PageIndex = iPageIndex;
            BindReportGrid(dtReport);
        }

        /// <summary>Sends the rendered grid as the Excel download strName.xls in place of the page.</summary>
        public void ExportReportGrid(StringWriter sw, DataTable dtReport, string strName)
        {
            Response.Clear();
            Response.ContentType = "application/vnd.ms-excel";
            Response.AddHeader("Content-Disposition", "attachment; filename=" + strName + ".xls");
            Response.Write(sw.ToString());
            Response.Flush();
            Response.SuppressContent = true;
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// Mails the rendered grid, with EmailSubject, to the signed-in user's address, as web.config's
        /// system.net/mailSettings/smtp says (Mono's SmtpClient reads only its network part itself).
        /// </summary>
        public void EmailReportGrid(StringWriter sw, DataTable dtReport)
        {
            SmtpSection smtpSection = (SmtpSection)WebConfigurationManager.GetSection("system.net/mailSettings/smtp");
            using (MailMessage mail = new MailMessage(smtpSection.From, SessionManager.SessionManager.GetLoggedinUser.EmailId))
            {
                mail.Subject = EmailSubject;
                mail.Body = sw.ToString();
                mail.IsBodyHtml = true;
                SmtpClient smtp = new SmtpClient();
                smtp.DeliveryMethod = smtpSection.DeliveryMethod;
                smtp.PickupDirectoryLocation = Server.MapPath(smtpSection.SpecifiedPickupDirectory.PickupDirectoryLocation);
                smtp.Send(mail);
            }
        }

        protected void gvReport_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (gvRowEvent != null)
            {
                gvRowEvent(this, e);
            }
        }

        protected void gvReport_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            if (gvPageEvent != null)
            {
                gvPageEvent(this, e);
            }
        }

        protected void imgExport_Click(object sender, ImageClickEventArgs e)
        {
            if (gvExportEvent != null)
            {
                gvExportEvent(this, e);
            }
        }

        protected void btnEmail_Click(object sender, EventArgs e)
        {
            if (gvEmailEvent != null)
            {
                gvEmailEvent(this, e);
            }
        }
    }
}
