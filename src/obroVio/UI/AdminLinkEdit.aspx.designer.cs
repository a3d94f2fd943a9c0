namespace obroVio.UI
{
    public partial class AdminLinkEdit
    {
        protected global::mojoPortal.Web.UI.mojoPanel mp1;
        protected global::mojoPortal.Web.Controls.CornerRounderTop ctop1;
        protected global::System.Web.UI.WebControls.Panel pnlStoreManager;
        protected global::mojoPortal.Web.UI.ModuleTitleControlCustom moduleTitle;
        protected global::mojoPortal.Web.UI.mojoPanel MojoPanel1;
        protected global::mojoPortal.Web.Controls.mojoGridView gvItems;
        protected global::System.Web.UI.WebControls.Panel pnlEdit;
        protected global::mojoPortal.Web.Controls.SiteLabel lblName;
        protected global::System.Web.UI.WebControls.TextBox txtName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvName;
        protected global::mojoPortal.Web.Controls.SiteLabel lblLink;
        protected global::System.Web.UI.WebControls.TextBox txtLink;
        protected global::mojoPortal.Web.UI.mojoButton btnSave;
        protected global::mojoPortal.Web.UI.mojoButton btnDelete;
        protected global::mojoPortal.Web.Controls.CornerRounderBottom cbottom1;
    }
}
