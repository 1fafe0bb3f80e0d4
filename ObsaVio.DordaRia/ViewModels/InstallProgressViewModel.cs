/*
 * Progress page for an install run. Creating it asks the shared install model to plan an Install
 * action, so building the page starts that step. It shows localized installing header, info and
 * status text with a visible image, and keeps Next disabled. Its next page is a finished page
 * built from the same model and install view model.
 */
using System.Windows;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WDLocale;
using ObsaVio.DordaRia.Models;


namespace ObsaVio.DordaRia.ViewModels
{
    public class InstallProgressViewModel : ProgressViewModel
    {
        public InstallProgressViewModel(InstallModel model, InstallViewModel installViewModel)
            : base(model, installViewModel)
        {
            // Planning happens in the constructor, so each new instance plans the install again.
            this.Model.Plan(LaunchAction.Install);
        }

        #region Imagery

        public override Visibility ImageVisibility
        {
            get { return Visibility.Visible; }
        }

        #endregion

        #region Page Descriptions

        public override string ProgressHeader
        {
            get
            {
                return LocaleMgr.Instance.LookupString(
                    "INSTALLING_hdr", "VelleTix");
            }
        }

        public override string ProgressInfo
        {
            get
            {
                return LocaleMgr.Instance.LookupString(
                    "IS_INSTALLING_inf", "VelleTix");
            }
        }

        public override string ProgressStatusInfo
        {
            get
            {
                return LocaleMgr.Instance.LookupString(
                    "IS_INSTALLING_STATUS_inf", "VelleTix");
            }
        }

        #endregion

        #region INavigation

        public override bool NextEnabled
        {
            // Next stays disabled for the whole life of this page.
            get { return false; }
        }
        public override IPageViewModel NavigateNext
        {
            // Each read builds a new finished page, and the omitted uninstall flag leaves that
            // page's image visible.
            get { return new FinishedInstallViewModel(this.Model, this.InstallViewModel); }
        }

        #endregion
    }
}
