/*
 * Code-behind for an ASP.NET master page that adds no behaviour of its own: its Page_Load handler
 * is empty, so what it renders comes from the MasterPage base and its markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using mojoPortal.Web;
using mojoPortal.Business.WebHelpers;
using mojoPortal.Web.Controls;
using mojoPortal.Web.Framework;
using mojoPortal.Web.UI;

namespace WebStore.UI
{
    public class layout : MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
