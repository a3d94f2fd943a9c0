/*
 * Admin page for listing, adding, editing and deleting the links of one module, reached with
 * pageid, mid and an optional itemid in the query string. OnInit reads those parameters and builds
 * the ud_LinkDB for the module before any event handler runs. Page_Load then checks rights, sets
 * labels and rebinds the grid on every request. Editing is driven by the URL: choosing a row
 * redirects with its itemid, which makes Save update that item, and every change ends in a
 * redirect, mostly back to the bare pageid/mid URL so the form returns to add mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using mojoPortal.Web.Controls;
using mojoPortal.Web.Framework;
using mojoPortal.Web.UI;
using mojoPortal.Web;
using obroVio.Data;
using ud_Utilities;
using Resources;

namespace obroVio.UI
{
    public partial class AdminLinkEdit : mojoBasePage
    {

        /// <summary>
        /// Set by LoadParams in OnInit; the defaults remain when a parameter is absent, and an
        /// empty itemGuid means the form adds a new link.
        /// </summary>
        private int pageId = -1;
        private int moduleId = -1;
        private Guid itemGuid = Guid.Empty;

        /// <summary>
        /// Protected so the page markup, which derives from this class, can read them; the two URL
        /// fields stay empty until PopulateLabels builds them from ImageSiteRoot.
        /// </summary>
        protected string EditContentImage = WebConfigSettings.EditContentImage;
        protected string DeleteLinkImage = WebConfigSettings.DeleteLinkImage;
        protected string DeleteLinkText = LinkModuleResource.ButtonDelete;
        protected string DeleteLinkImageUrl = string.Empty;
        protected string EditLinkText = LinkModuleResource.ButtonEdit;
        protected string EditLinkImageUrl = string.Empty;

        private ud_LinkDB linkDB;

        #region Page Events

        private void Page_Load(object sender, EventArgs e)
        {
            // Both edit and view rights are required; otherwise the request is redirected before
            // any data is bound.
            if (!UserCanEditLinks())
            {
                WebUtils.SetupRedirect(this, SiteRoot + "/AccessDenied.aspx");
                return;
            }

            if (!Page.IsPostBack)
            {
                LoadSettings();
            }

            PopulateLabels();
            PopulateControls();
        }

        private void PopulateControls()
        {
            BindData();
        }

        private bool UserCanEditLinks()
        {
            return UserCanEditPage() && UserCanViewPage();
        }

        private void LoadSettings()
        {
        }

        private void PopulateLabels()
        {
            Title = SiteUtils.FormatPageTitle(siteSettings, LinkModuleResource.LinksFeatureName);

            moduleTitle.Header = LinkModuleResource.LinksFeatureName;

            btnDelete.Text = LinkModuleResource.ButtonDelete;
            btnSave.Text = LinkModuleResource.ButtonSave;

            gvItems.Columns[0].HeaderText = LinkModuleResource.LabelName;
            gvItems.Columns[1].HeaderText = LinkModuleResource.LabelLink;

            EditLinkImageUrl = ImageSiteRoot + "/Data/SiteImages/" + EditContentImage;
            DeleteLinkImageUrl = ImageSiteRoot + "/Data/SiteImages/" + DeleteLinkImage;

            // With no itemid there is no item to delete, so the delete button is hidden.
            if (itemGuid.Equals(Guid.Empty))
            {
                btnDelete.Visible = false;
            }

            Utilities.AddConfirmButton(btnDelete, LinkModuleResource.WarningDeleteComfirm);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (!UserCanEditLinks()) { return; }
            linkDB.Delete(itemGuid);
            Refresh();
        }


        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!UserCanEditLinks()) { return; }
            // An empty itemGuid inserts a new link; otherwise the item named in the URL is
            // updated.
            if (itemGuid.Equals(Guid.Empty))
            {
                linkDB.Insert(txtName.Text, txtLink.Text);
            }
            else
            {
                linkDB.Update(itemGuid, txtName.Text, txtLink.Text);
                itemGuid = Guid.Empty;
            }
            Refresh();
        }

        private void Refresh()
        {
            // For pageid 5 and mid 12 this targets
            // /Links/Admin/AdminLinkEdit.aspx?pageid=5&mid=12, dropping itemid so the form comes
            // back in add mode.
            WebUtils.SetupRedirect(this, 
                SiteRoot 
                + "/Links/Admin/AdminLinkEdit.aspx?pageid=" 
                + UIHelper.ToInvariantString(pageId) 
                + "&mid=" + UIHelper.ToInvariantString(moduleId));
        }

        private void gvItems_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (!UserCanEditLinks()) { return; }
            if(e.CommandName.Equals("EditItem"))
            {
                // CommandArgument must be a GUID string; new Guid throws FormatException
                // otherwise.
                itemGuid = new Guid(e.CommandArgument.ToString());
                WebUtils.SetupRedirect(this, SiteRoot + "/Links/Admin/AdminLinkEdit.aspx?pageid=" 
                    + UIHelper.ToInvariantString(pageId) 
                    + "&mid=" + UIHelper.ToInvariantString(moduleId) 
                    + "&itemid=" + itemGuid);
            }
            else if (e.CommandName.Equals("DeleteItem"))
            {
                // Compared before itemGuid is overwritten, so it tells whether the deleted row is
                // the one open in the form.
                bool deletingEditedItem = itemGuid.Equals(new Guid(e.CommandArgument.ToString()));
                itemGuid = new Guid(e.CommandArgument.ToString());
                linkDB.Delete(itemGuid);
                // RawUrl keeps the current itemid, if any, so the form stays on the item being
                // edited; when that item is the one deleted, the form goes back to adding.
                if (deletingEditedItem) { Refresh(); } else { WebUtils.SetupRedirect(this, Request.RawUrl); }
            }
        }

        private void gvItems_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Setting the new index and rebinding shows the chosen page, since with view state off
            // the grid keeps no data between requests.
            gvItems.PageIndex = e.NewPageIndex;
            BindData();
        }

        private void BindData()
        {
            List<ud_Link> ds = linkDB.GetAll();
            gvItems.DataSource = ds;
            gvItems.DataBind();
        }

        private void gvItems_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Only data rows get the delete confirmation; header, footer and pager rows are
                // skipped.
                ImageButton ibtnDelete = e.Row.FindControl("ibtnDelete") as ImageButton;
                Utilities.AddConfirmButton(ibtnDelete, LinkModuleResource.WarningDeleteComfirm);
            }
        }

        public string FormatInfo(string info)
        {
            // Keeps at most 150 characters of the HTML-stripped text: a 200-character result
            // becomes its first 150, a 90-character one is returned whole.
            string strTemp =  Utilities.StripHtml(info, false);
            if (strTemp.Length > 150)
                strTemp = Utilities.StripHtml(info, false).Substring(0, 150);
            return strTemp;
        }

        #endregion

        #region OnInit

        protected override void OnPreInit(EventArgs e)
        {
            AllowSkinOverride = true;
            base.OnPreInit(e);
            this.Load += new EventHandler(this.Page_Load);
        }

        protected override void OnInit(EventArgs e)
        {
            // Parameters are parsed first because the ud_LinkDB is scoped to moduleId.
            LoadParams();
            linkDB = new ud_LinkDB(moduleId);

            base.OnInit(e);

            SuppressPageMenu();

            btnSave.Click += new EventHandler(btnSave_Click);
            btnDelete.Click += new EventHandler(btnDelete_Click);

            gvItems.RowCommand += new GridViewCommandEventHandler(gvItems_RowCommand);
            gvItems.RowDataBound += new GridViewRowEventHandler(gvItems_RowDataBound);
            gvItems.PageIndexChanging += new GridViewPageEventHandler(gvItems_PageIndexChanging);

            // These flags come from configuration and fall back to false, and 0 for the center
            // value, when unset.
            bool ShowLeftColumnAdmin = ConfigHelper.GetBoolProperty("ShowLeftColumnAdmin", false);
            bool ShowRightColumnAdmin = ConfigHelper.GetBoolProperty("ShowRightColumnAdmin", false);
            bool ShowTopColumnAdmin = ConfigHelper.GetBoolProperty("ShowTopColumnAdmin", false);
            bool ShowBottomColumnAdmin = ConfigHelper.GetBoolProperty("ShowBottomColumnAdmin", false);
            int ShowCenterColumnAdmin = ConfigHelper.GetIntProperty("ShowCenterColumnAdmin", 0);
            LoadSideContent(
                ShowLeftColumnAdmin,
                ShowRightColumnAdmin,
                ShowTopColumnAdmin,
                ShowBottomColumnAdmin,
                ShowCenterColumnAdmin);

            // With view state off, the grid and labels are rebuilt from data on every request,
            // which is why Page_Load binds on postbacks too.
            EnableViewState = false;
        }


        private void LoadParams()
        {
            // Each call gets the field's current value as its fallback, so a missing parameter
            // keeps the default set above.
            pageId = WebUtils.ParseInt32FromQueryString("pageid", pageId);
            moduleId = WebUtils.ParseInt32FromQueryString("mid", true, moduleId);
            itemGuid = WebUtils.ParseGuidFromQueryString("itemid", itemGuid);
        }


        #endregion
    }
}
