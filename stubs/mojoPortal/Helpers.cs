// Stand-in for the portal host: the helpers the Links feature calls, reading web.config and the request.
using System;
using System.Configuration;
using System.Globalization;
using System.Web;
using System.Web.UI;
using mojoPortal.Business.WebHelpers;

namespace mojoPortal.Web
{
    public static class SiteUtils
    {
        public static string FormatPageTitle(SiteSettings siteSettings, string title)
        {
            return siteSettings.SiteName + " - " + title;
        }
    }

    public static class WebConfigSettings
    {
        public static string EditContentImage { get { return ConfigurationManager.AppSettings["EditContentImage"]; } }
        public static string DeleteLinkImage { get { return ConfigurationManager.AppSettings["DeleteLinkImage"]; } }
    }

    public static class UIHelper
    {
        public static string ToInvariantString(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}

namespace mojoPortal.Web.Framework
{
    public static class WebUtils
    {
        /// <summary>Redirects once the page has finished; the page goes on running.</summary>
        public static void SetupRedirect(Control control, string url)
        {
            control.Page.Response.Redirect(url, false);
        }

        public static int ParseInt32FromQueryString(string name, int defaultValue)
        {
            int value;
            return int.TryParse(HttpContext.Current.Request.QueryString[name], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>The stand-in treats a required parameter as any other: absent or invalid gives the default.</summary>
        public static int ParseInt32FromQueryString(string name, bool required, int defaultValue)
        {
            return ParseInt32FromQueryString(name, defaultValue);
        }

        public static Guid ParseGuidFromQueryString(string name, Guid defaultValue)
        {
            Guid value;
            return Guid.TryParse(HttpContext.Current.Request.QueryString[name], out value) ? value : defaultValue;
        }
    }

    public static class ConfigHelper
    {
        public static bool GetBoolProperty(string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
        }

        public static int GetIntProperty(string key, int defaultValue)
        {
            int value;
            return int.TryParse(ConfigurationManager.AppSettings[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
    }
}

namespace mojoPortal.Business.WebHelpers
{
    public class SiteSettings
    {
        /// <summary>
        /// Read from the SiteName appSetting here; in the portal, SiteSettings holds the name
        /// stored for the site.
        /// </summary>
        public string SiteName { get { return ConfigurationManager.AppSettings["SiteName"]; } }
    }

    public class Module
    {
        public string ModuleTitle { get; set; }
        public string FeatureName { get; set; }
    }
}
