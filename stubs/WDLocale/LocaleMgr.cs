// Stands in for the maker's WDLocale library, which is not in the repository: only the members DordaRia calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Xml;

namespace WDLocale
{
    public class LocaleMgr
    {
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static LocaleMgr Instance { get; } = new LocaleMgr();

        public static string AppName { get; set; }

        public FontFamily Font
        {
            get { return SystemFonts.MessageFontFamily; }
        }

        /// <summary>
        /// Keeps the strings of a TMX document under the application name and each string's language.
        /// </summary>
        public static void AddLocaleFromXmlString(string xml, string appName)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            foreach (XmlElement variant in document.SelectNodes("//tu/tuv"))
            {
                string key = ((XmlElement)variant.ParentNode).GetAttribute("tuid");
                Strings[appName + "|" + variant.GetAttribute("xml:lang") + "|" + key] = variant["seg"].InnerText;
            }
        }

        /// <summary>
        /// The key's string in the UI culture's language, else in English, else the key itself.
        /// </summary>
        public string LookupString(string key, string appName)
        {
            string value;
            if (Strings.TryGetValue(appName + "|" + CultureInfo.CurrentUICulture.Name + "|" + key, out value)
                || Strings.TryGetValue(appName + "|en-US|" + key, out value))
            {
                return value;
            }
            return key;
        }
    }
}
