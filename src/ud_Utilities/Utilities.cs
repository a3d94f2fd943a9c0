using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;

namespace ud_Utilities
{
    public static class Utilities
    {
        /// <summary>
        /// In the browser the control asks the message first, and posts only on OK.
        /// </summary>
        public static void AddConfirmButton(WebControl control, string message)
        {
            control.Attributes["onclick"] = "if (!confirm('" + HttpUtility.JavaScriptStringEncode(message) + "')) return false;";
        }

        /// <summary>
        /// Removes the tags; with decode, HTML entities are turned into plain characters too.
        /// </summary>
        public static string StripHtml(string text, bool decode)
        {
            string stripped = Regex.Replace(text, "<[^>]*>", string.Empty);
            return decode ? HttpUtility.HtmlDecode(stripped) : stripped;
        }
    }
}
