// Stand-in for the portal host: the controls that the Links markup uses, plain ASP.NET controls.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace mojoPortal.Web.UI
{
    public class mojoPanel : Panel { }

    public class mojoButton : Button { }

    public class ModulePanel : Panel
    {
        public int ModuleId { get; set; }
    }

    /// <summary>Shows the header, else its module's title; to a user who can edit, also the edit
    /// link, with the module's pageid and mid added.</summary>
    public class ModuleTitleControlCustom : Control
    {
        public string Header { get; set; }
        public string EditUrl { get; set; }
        public string EditText { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            SiteModuleControl module = null;
            for (Control c = Parent; c != null && module == null; c = c.Parent) { module = c as SiteModuleControl; }
            writer.Write("<h2 class=\"moduletitle\">" + HttpUtility.HtmlEncode(Header ?? (module == null ? null : module.Title)));
            mojoBasePage page = Page as mojoBasePage;
            if (module != null && !string.IsNullOrEmpty(EditUrl) && page != null && page.UserCanEditPage())
            {
                string url = EditUrl + "?pageid=" + UIHelper.ToInvariantString(module.PageId) + "&mid=" + UIHelper.ToInvariantString(module.ModuleId);
                writer.Write(" <a class=\"ModuleEditLink\" href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">" + HttpUtility.HtmlEncode(EditText) + "</a>");
            }
            writer.Write("</h2>");
        }
    }
}

namespace mojoPortal.Web.Controls
{
    public class CornerRounderTop : Control { }

    public class CornerRounderBottom : Control { }

    public class mojoGridView : GridView { }

    public class SiteLabel : Label { }
}
