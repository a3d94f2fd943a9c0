/*
 * Shows a module's links as a drop-down list with an edit link to the admin page. Page_Load,
 * attached in OnInit after the base runs, calls LoadSettings, PopulateLabels and PopulateControls
 * in that order on every request. As a result, the extra CSS class and labels are set before the
 * list is bound from ud_LinkDB for this ModuleId.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Resources;
using mojoPortal.Web.Controls;
using mojoPortal.Web.Framework;
using mojoPortal.Web.UI;
using mojoPortal.Web;
using obroVio.Data;
using Resources;

namespace obroVio.UI
{
    public partial class LinksModule : SiteModuleControl
    {
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            LoadSettings();
            PopulateLabels();
            PopulateControls();
        }

        #region PopulateControls

        private void PopulateControls()
        {
            // The title control adds the module's pageid and mid to the edit URL.
            TitleControl.EditUrl = SiteRoot + "/Links/Admin/AdminLinkEdit.aspx";
            TitleControl.Visible = !RenderInWebPartMode;

            if (ModuleConfiguration != null)
            {
                this.Title = ModuleConfiguration.ModuleTitle;
                this.Description = ModuleConfiguration.FeatureName;
            }

            ud_LinkDB db = new ud_LinkDB(ModuleId);
            List<ud_Link> items = db.GetAll();
            ddlLinks.DataSource = items;
            ddlLinks.DataTextField = "Name";
            // Each item shows the link's Name and carries its Link as the value.
            ddlLinks.DataValueField = "Link";
            ddlLinks.DataBind();

            // The prompt is inserted after DataBind, which would otherwise replace the items; it
            // has an empty value and is selected, so no link is chosen on load.
            ddlLinks.Items.Insert(0, new ListItem(LinkModuleResource.InfoSelectLink, string.Empty));
            ddlLinks.SelectedIndex = 0;
        }

        #endregion

        #region populateLabels

        private void PopulateLabels()
        {
            pnlContainer.ModuleId = ModuleId;
            TitleControl.EditText = LinkModuleResource.LinkEditPage;
        }

        #endregion

        #region LoadSettings

        LinksConfiguration config = new LinksConfiguration();

        private void LoadSettings()
        {
            config = new LinksConfiguration(this.Settings);
            // The custom class is appended after a space to the panel's existing class; an empty
            // setting leaves only a trailing space.
            pnlContainer.CssClass += " " + config.CustomCssClass;
        }

        #endregion
    }
}
