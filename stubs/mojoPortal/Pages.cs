// Stand-in for the portal host: the base classes of pages and modules, and the host's own pages
// (mapped in web.config), framed by the site's master page.
using System;
using System.Collections;
using System.Configuration;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using mojoPortal.Business.WebHelpers;
using mojoPortal.Web.Framework;

namespace mojoPortal.Web
{
    public class mojoBasePage : Page
    {
        public string SiteRoot { get { return Request.ApplicationPath.TrimEnd('/'); } }
        public string ImageSiteRoot { get { return SiteRoot; } }
        public SiteSettings siteSettings = new SiteSettings();
        public bool AllowSkinOverride { get; set; }

        /// <summary>A signed-in user can edit.</summary>
        public bool UserCanEditPage() { return Request.IsAuthenticated; }
        /// <summary>
        /// Any request may view the page in this stub, whereas the portal's base page checks the
        /// current page's view roles.
        /// </summary>
        public bool UserCanViewPage() { return true; }

        /// <summary>The stand-in has no page menu and no side modules.</summary>
        public void SuppressPageMenu() { }
        public void LoadSideContent(bool left, bool right, bool top, bool bottom, int center) { }
    }

    public class SiteModuleControl : UserControl
    {
        public int ModuleId { get; set; }
        public int PageId { get; set; }
        public Module ModuleConfiguration { get; set; }
        public Hashtable Settings { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool RenderInWebPartMode { get; set; }
        public string SiteRoot { get { return Request.ApplicationPath.TrimEnd('/'); } }
    }

    public abstract class HostPage : mojoBasePage
    {
        protected override void OnPreInit(EventArgs e)
        {
            MasterPageFile = "~/WebStore/UI/layout.master";
            base.OnPreInit(e);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            AddContent(Master.FindControl("main"));
        }

        protected abstract void AddContent(Control main);
    }

    /// <summary>/Default.aspx?pageid=&amp;mid=: the Links module of that page and module; its title
    /// and settings are web.config's appSettings.</summary>
    public class DefaultPage : HostPage
    {
        protected override void AddContent(Control main)
        {
            SiteModuleControl module = (SiteModuleControl)LoadControl("~/Links/LinksModule.ascx");
            module.PageId = WebUtils.ParseInt32FromQueryString("pageid", -1);
            module.ModuleId = WebUtils.ParseInt32FromQueryString("mid", -1);
            module.ModuleConfiguration = new Module { ModuleTitle = ConfigurationManager.AppSettings["ModuleTitle"] };
            module.Settings = new Hashtable();
            foreach (string key in ConfigurationManager.AppSettings) { module.Settings[key] = ConfigurationManager.AppSettings[key]; }
            main.Controls.Add(module);
        }
    }

    public class AccessDeniedPage : HostPage
    {
        protected override void AddContent(Control main)
        {
            main.Controls.Add(new LiteralControl("<p>Access denied. <a href=\"" + SiteRoot + "/Login.aspx\">Sign in</a></p>"));
        }
    }

    /// <summary>Signs in a user of web.config's forms credentials.</summary>
    public class LoginPage : HostPage
    {
        protected override void AddContent(Control main)
        {
            TextBox user = new TextBox { ID = "user" };
            TextBox password = new TextBox { ID = "password", TextMode = TextBoxMode.Password };
            Button signIn = new Button { ID = "signin", Text = "Sign in" };
            Label message = new Label();
            signIn.Click += delegate
            {
                if (FormsAuthentication.Authenticate(user.Text, password.Text))
                {
                    FormsAuthentication.SetAuthCookie(user.Text, false);
                    WebUtils.SetupRedirect(this, Request.QueryString["ReturnUrl"] == null ? FormsAuthentication.DefaultUrl : FormsAuthentication.GetRedirectUrl(user.Text, false));
                }
                else { message.Text = "Wrong name or password."; }
            };
            main.Controls.Add(new LiteralControl("Name "));
            main.Controls.Add(user);
            main.Controls.Add(new LiteralControl(" Password "));
            main.Controls.Add(password);
            main.Controls.Add(signIn);
            main.Controls.Add(message);
        }
    }
}
