/*
 * First-install page: it shows the shield on the shared InstallViewModel, labels Next with the
 * install button text and moves on to an install progress page.
 */
using WDLocale;
using ObsaVio.DordaRia.Models;

namespace ObsaVio.DordaRia.ViewModels
{
    public class WelcomeViewModel : BaseViewModel
    {
        private readonly InstallViewModel InstallViewModel;
        private readonly InstallModel Model;

        public WelcomeViewModel(InstallModel model, InstallViewModel installViewModel)
        {
            Model = model;

            // The shield flag lives on InstallViewModel, so whichever page was built last decides
            // it.
            installViewModel.ShowShield = true;
            InstallViewModel = installViewModel;
        }

        #region Page Descriptions

        public string WelcomeHeader
        {
            get { return LocaleMgr.Instance.LookupString("WELCOME_hdr", "VelleTix"); }
        }

        public string WelcomeInfo
        {
            get { return LocaleMgr.Instance.LookupString("WELCOME_info", "VelleTix"); }
        }

        #endregion

        #region INavigation

        public override string NextText
        {
            get { return LocaleMgr.Instance.LookupString("INSTALL_btn", "VelleTix"); }
        }

        public override IPageViewModel NavigateNext
        {
            // Builds a new InstallProgressViewModel on every read, the same target the upgrade
            // page uses.
            get { return new InstallProgressViewModel(Model, InstallViewModel); }
        }

        #endregion
    }
}
