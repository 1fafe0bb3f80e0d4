using System;
using WDLocale;
using ObsaVio.DordaRia.Models;

namespace ObsaVio.DordaRia.ViewModels
{
    /// <summary>
    /// Page shown when the model reports a downgrade. It hides the skip-tour, shield and cancel
    /// controls, shows a localized message with the installed bundle version, and turns Next into a
    /// Close button that shuts the model down.
    /// </summary>
    public class DowngradeViewModel : BaseViewModel
    {
        private readonly InstallViewModel InstallViewModel;
        private readonly InstallModel Model;

        public DowngradeCommands CommandViewModel { get; private set; }

        public DowngradeViewModel(InstallModel model, InstallViewModel installViewModel)
        {
            Model = model;

            installViewModel.ShowSkipTour = false;
            installViewModel.ShowShield = false;
            installViewModel.ShowCancel = false;
            InstallViewModel = installViewModel;

            // Close ignores the command parameter, and IsCloseEnabled always returns true, so the
            // button never disables.
            CommandViewModel = new DowngradeCommands(Close, IsCloseEnabled);
        }

        protected void Close()
        {
            Model.Shutdown();
        }

        protected bool IsCloseEnabled(object o)
        {
            return true;
        }

        public string DowngradeAdditionalInfoText
        {
            get
            {
                return String.Format(LocaleMgr.Instance.LookupString("ALREADY_INSTALLED_info", "VelleTix"), InstalledBundleVersion.ToString());
            }
        }

        public Version InstalledBundleVersion
        {
            get
            {
                return Model.InstalledBundleVersion;
            }
        }

        public override string NextText
        {
            get
            {
                return LocaleMgr.Instance.LookupString("CLOSE_btn", "VelleTix");
            }
        }

        /// <summary>
        /// Always true, whatever the base class field holds.
        /// </summary>
        public override bool NextEnabled
        {
            get
            {
                return true;
            }
        }

        public override bool OnNavigateNext()
        {
            return true;
        }

        /// <summary>
        /// Null: no page follows, and leaving goes through Close.
        /// </summary>
        public override IPageViewModel NavigateNext
        {
            get { return null; }
        }
        
    }
}
