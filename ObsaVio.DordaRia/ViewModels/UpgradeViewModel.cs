/*
 * Upgrade confirmation page: it shows the shield on the shared InstallViewModel, describes the
 * upgrade with the installed bundle's version, labels Next with the upgrade button text and moves
 * on to an install progress page.
 */
using System;
using WDLocale;
using ObsaVio.DordaRia.Models;

namespace ObsaVio.DordaRia.ViewModels
{
    public class UpgradeViewModel : BaseViewModel
    {
        private readonly InstallViewModel InstallViewModel;
        private readonly InstallModel Model;

        public UpgradeViewModel(InstallModel model, InstallViewModel installViewModel)
        {
            Model = model;

            installViewModel.ShowShield = true;
            InstallViewModel = installViewModel;
        }

        #region Page Descriptions

        public string UpgradeHeader
        {
            get { return LocaleMgr.Instance.LookupString("UPGRADE_hdr", "VelleTix"); }
        }

        public string UpgradeInfo
        {
            // The installed version comes from OnDetectRelatedBundle and fills the text's format
            // placeholder; if no related bundle was recorded it is null and formats as empty text.
            get { return String.Format(LocaleMgr.Instance.LookupString("UPGRADE_info", "VelleTix"), Model.InstalledBundleVersion); }
        }

        #endregion

        #region INavigation

        public override string NextText
        {
            get { return LocaleMgr.Instance.LookupString("UPGRADE_btn", "VelleTix"); }
        }

        public override IPageViewModel NavigateNext
        {
            get { return new InstallProgressViewModel(Model, InstallViewModel); }
        }

        #endregion
    }
}
