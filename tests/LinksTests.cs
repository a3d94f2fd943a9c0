using Xunit;

namespace Links.Tests
{
    public class LinksTests : IClassFixture<Site>
    {
        private const string Admin = "/Links/Admin/AdminLinkEdit.aspx?pageid=1&mid=";
        private readonly Site site;

        public LinksTests(Site site) { this.site = site; }

        [Fact]
        public void AccessCheck_SendsAUserWhoCannotEditToAccessDenied()
        {
            Assert.Equal("/AccessDenied.aspx", new Browser(site).Send(Admin + site.NewModuleId()).Headers.Location.OriginalString);
        }
    }
}
