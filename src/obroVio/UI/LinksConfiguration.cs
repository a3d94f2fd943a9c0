/*
 * Holds one module's settings, read from the Hashtable given to the constructor; only
 * CustomCssClassSetting is read, and CustomCssClass stays empty when that key is missing or the
 * parameterless constructor is used.
 */
using System;
using System.Collections;

namespace obroVio.UI
{
    /// <summary>
    /// Links configuration
    /// </summary>
    public class LinksConfiguration
    {
        public LinksConfiguration() { }

        public LinksConfiguration(Hashtable settings)
        {
            LoadSettings(settings);
        }



        private string customCssClass = string.Empty;

        public string CustomCssClass { get { return customCssClass; } }



        private void LoadSettings(Hashtable settings)
        {
            if (settings == null) { throw new ArgumentException("must pass in a hashtable of settings"); }

            if (settings.Contains("CustomCssClassSetting")) { customCssClass = settings["CustomCssClassSetting"].ToString(); }
        }
    }
}
