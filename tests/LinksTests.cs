/*
 * Drives the running site over HTTP to check the Links feature end to end: access control, the
 * module page's drop-down, adding, editing, deleting and paging in the admin grid, markup
 * stripping, and the master-page frame. Tests that write data first take a fresh module id from
 * the shared Site fixture, so their list starts empty and they don't see each other's links.
 * SignedIn posts the login form as the editor user. Add posts the admin form and expects a
 * redirect back to the same admin URL. Grid contents are read with a regex over the rendered
 * cells.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Links.Tests
{
    public class LinksTests : IClassFixture<Site>
    {
        /// <summary>
        /// Ends in mid= so that callers can append the module id; pageid is fixed at 1.
        /// </summary>
        private const string Admin = "/Links/Admin/AdminLinkEdit.aspx?pageid=1&mid=";
        private readonly Site site;

        public LinksTests(Site site) { this.site = site; }

        private Browser SignedIn()
        {
            Browser browser = new Browser(site);
            // A 302 Found means the credentials were accepted. This Browser keeps the auth cookie
            // for its later requests, because it does not follow the redirect.
            Assert.Equal(HttpStatusCode.Found, browser.Post("/Login.aspx", "user", "editor", "password", "editor", "signin", "Sign in").StatusCode);
            return browser;
        }

        private static void Add(Browser browser, int mid, string name, string link)
        {
            // Save answers with a redirect to the same admin URL. Comparing the Location header
            // confirms the save without fetching the next page.
            Assert.Equal(Admin + mid, browser.Post(Admin + mid, "txtName", name, "txtLink", link, "btnSave", "Save").Headers.Location.OriginalString);
        }

        /// <summary>The grid's rows as "name|link".</summary>
        private static string[] Rows(string html)
        {
            return Regex.Matches(html, "<td>([^<]*)</td><td>([^<]*)</td><td>").Cast<Match>().Select(m => m.Groups[1].Value + "|" + m.Groups[2].Value).ToArray();
        }

        [Fact]
        public void AccessCheck_SendsAUserWhoCannotEditToAccessDenied()
        {
            // A new Browser has no auth cookie, so the admin page redirects instead of rendering.
            Assert.Equal("/AccessDenied.aspx", new Browser(site).Send(Admin + site.NewModuleId()).Headers.Location.OriginalString);
        }

        [Fact]
        public void ModulePage_ShowsThePromptThenThatModulesLinks()
        {
            Browser browser = SignedIn();
            int mid = site.NewModuleId();
            Add(browser, mid, "One", "http://one.example/");
            Add(browser, mid, "Two", "http://two.example/");
            // The prompt is the selected first option with an empty value. The second assertion
            // uses an unused module, where only the prompt appears.
            string options = @"<option selected=""selected"" value="""">Select a link</option>\s*";
            Assert.Matches(options + @"<option value=""http://one.example/"">One</option>\s*<option value=""http://two.example/"">Two</option>\s*</select>", browser.Get("/Default.aspx?pageid=1&mid=" + mid));
            Assert.Matches(options + "</select>", browser.Get("/Default.aspx?pageid=1&mid=" + site.NewModuleId()));
        }

        [Fact]
        public void ModuleSetting_CustomCssClassIsOnTheContainer()
        {
            // Expects linkscustom to be appended after whatever classes the container already has.
            Assert.Matches("pnlContainer\" class=\"[^\"]* linkscustom\"", new Browser(site).Get("/Default.aspx?pageid=1&mid=" + site.NewModuleId()));
        }

        [Fact]
        public void EditLink_OnlyForAnEditor_OpensTheAdminPageOfThatPageAndModule()
        {
            int mid = site.NewModuleId();
            string modulePage = "/Default.aspx?pageid=4&mid=" + mid;
            Assert.DoesNotContain("Edit links", new Browser(site).Get(modulePage));
            Browser browser = SignedIn();
            // The href is read as rendered, so its & arrives as &amp;. It is compared in that form
            // and decoded before it is requested.
            string href = Regex.Match(browser.Get(modulePage), "href=\"([^\"]*)\">Edit links<").Groups[1].Value;
            Assert.Equal("/Links/Admin/AdminLinkEdit.aspx?pageid=4&amp;mid=" + mid, href);
            Assert.Contains("There are no links yet.", browser.Get(WebUtility.HtmlDecode(href)));
        }

        [Fact]
        public void Add_ShowsTheLinkInTheGridAndOnTheModulePage()
        {
            Browser browser = SignedIn();
            int mid = site.NewModuleId();
            Add(browser, mid, "Docs", "http://docs.example/");
            Assert.Equal(new[] { "Docs|http://docs.example/" }, Rows(browser.Get(Admin + mid)));
            Assert.Contains("<option value=\"http://docs.example/\">Docs</option>", browser.Get("/Default.aspx?pageid=1&mid=" + mid));
        }

        [Fact]
        public void Edit_ReopensWithTheItemAndSaveUpdatesOnlyThatLink()
        {
            Browser browser = SignedIn();
            int mid = site.NewModuleId();
            Add(browser, mid, "Old", "http://old.example/");
            Add(browser, mid, "Other", "http://other.example/");
            // The ctl02 row is the grid's first data row, after the header row, so this opens
            // "Old". The click redirects to the admin URL with itemid set to that link's Guid.
            string edit = browser.Click(Admin + mid, "gvItems$ctl02$ibtnEdit").Headers.Location.OriginalString;
            Assert.Matches("^" + Regex.Escape(Admin + mid + "&itemid=") + "[0-9a-f-]{36}$", edit);
            // This link is added after the edit URL was taken. It must survive the save, which
            // shows that the update touches only the item with that Guid.
            Add(browser, mid, "New", "http://new.example/");
            browser.Post(edit, "txtName", "Changed", "txtLink", "http://changed.example/", "btnSave", "Save");
            // The changed link keeps its place, because the list is ordered by insertion and
            // updating does not reorder it.
            Assert.Equal(new[] { "Changed|http://changed.example/", "Other|http://other.example/", "New|http://new.example/" }, Rows(browser.Get(Admin + mid)));
        }

        [Fact]
        public void Delete_ByTheRowButtonAndByTheDeleteButtonWhileEditing()
        {
            Browser browser = SignedIn();
            int mid = site.NewModuleId();
            Add(browser, mid, "A", "a");
            Add(browser, mid, "B", "b");
            Add(browser, mid, "C", "c");
            // Without an itemid in the URL, the admin page renders no Delete button.
            Assert.DoesNotContain("$btnDelete\"", browser.Get(Admin + mid));
            // Deletes the first row, which is A.
            browser.Click(Admin + mid, "gvItems$ctl02$ibtnDelete");
            Assert.Equal(new[] { "B|b", "C|c" }, Rows(browser.Get(Admin + mid)));
            string edit = browser.Click(Admin + mid, "gvItems$ctl02$ibtnEdit").Headers.Location.OriginalString;
            // While an item is being edited, the Delete button carries the confirm prompt in its
            // onclick.
            Assert.Contains("$btnDelete\" value=\"Delete\" onclick=\"if (!confirm(", browser.Get(edit));
            // Posting the button's name directly bypasses confirm, because the prompt only runs in
            // a browser's script.
            browser.Post(edit, "btnDelete", "Delete");
            Assert.Equal(new[] { "C|c" }, Rows(browser.Get(Admin + mid)));
        }

        [Fact]
        public void List_PutsTheEleventhLinkOnPageTwo()
        {
            Browser browser = SignedIn();
            int mid = site.NewModuleId();
            for (int i = 1; i <= 11; i++) { Add(browser, mid, "L" + i, "l"); }
            // With ten rows per page, L1 to L10 fill page one.
            Assert.Equal(10, Rows(browser.Get(Admin + mid)).Length);
            // Paging is a postback whose __EVENTTARGET is the grid's full unique name and whose
            // __EVENTARGUMENT is Page$2. It answers with the page itself, so Text reads the
            // response directly.
            string page2 = Browser.Text(browser.Post(Admin + mid, "__EVENTTARGET", "ctl00$main$gvItems", "__EVENTARGUMENT", "Page$2"));
            Assert.Equal(new[] { "L11|l" }, Rows(page2));
        }

        [Fact]
        public void List_ShowsNamesAndLinksWithoutMarkupCutAt150Characters()
        {
            Browser browser = SignedIn();
            int mid = site.NewModuleId();
            Add(browser, mid, "<b>bold</b>" + new string('x', 200), "<i>link</i>");
            // Tags are stripped before the cut. "bold" plus 200 x's is 204 characters, and cutting
            // to 150 leaves "bold" plus 146 x's. The link keeps only "link".
            Assert.Equal(new[] { "bold" + new string('x', 146) + "|link" }, Rows(browser.Get(Admin + mid)));
        }

        [Fact]
        public void Layout_FramesThePagesWithTheMasterPage()
        {
            Browser browser = SignedIn();
            foreach (string page in new[] { "/Default.aspx?pageid=1&mid=1", Admin + site.NewModuleId() })
            {
                // The ctl00 prefixes show that the form and the fields of the main placeholder are
                // rendered inside the master page.
                Assert.Matches("<form [^>]*id=\"ctl00_form1\">[\\s\\S]*name=\"ctl00\\$main\\$", browser.Get(page));
            }
        }
    }
}
