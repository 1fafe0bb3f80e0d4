/*
 * Main installer window; its constructor sets the locale font and loads the VelleTix strings from
 * an embedded TMX resource before InitializeComponent, so the strings are registered before the
 * XAML content is built.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using WDLocale;
using ObsaVio.DordaRia.ViewModels;

namespace ObsaVio.DordaRia
{
    /// <summary>
    /// Interaction logic for InstallModelWindow.xaml
    /// </summary>
    public partial class InstallModelWindow : Window
    {
        public InstallModelWindow()
        {            
            this.FontFamily = LocaleMgr.Instance.Font;
            LoadLocale();
            InitializeComponent();
        }

        private void LoadLocale()
        {
            try
            {
                // If the resource is missing the stream is null and StreamReader throws; the catch
                // writes the error to the console and the window still builds without these
                // strings.
                using (StreamReader sr = new StreamReader(this.GetType().Assembly.GetManifestResourceStream("ObsaVio.DordaRia.Locale.VelleTix.tmx")))
                {
                    LocaleMgr.AppName = "VelleTix";
                    LocaleMgr.AddLocaleFromXmlString(sr.ReadToEnd(), "VelleTix");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Load locale error " + e);
            }
        }

    }
}
