/*
 * Confirmation page for removal: it shows the shield on the shared InstallViewModel, labels Next
 * with the uninstall button text and hands over to an UninstallProgressViewModel.
 */
using WDLocale;
using ObsaVio.DordaRia.Models;

namespace ObsaVio.DordaRia.ViewModels
{
    public class UninstallViewModel : BaseViewModel
    {
        private readonly InstallViewModel InstallViewModel;
        private readonly InstallModel Model;

        public UninstallViewModel(InstallModel model, InstallViewModel installViewModel)
        {
            Model = model;

            // The shield flag lives on InstallViewModel, so a later progress page turns it off
            // again.
            installViewModel.ShowShield = true;
            InstallViewModel = installViewModel;
        }

        #region Page Descriptions

        public string UninstallHeader
        {
            get { return LocaleMgr.Instance.LookupString("UNINSTALL_hdr", "VelleTix"); }
        }

        public string UninstallInfo
        {
            get { return LocaleMgr.Instance.LookupString("UNINSTALL_info", "VelleTix"); }
        }

        #endregion

        #region INavigation

        public override string NextText
        {
            get { return LocaleMgr.Instance.LookupString("UNINSTALL_btn", "VelleTix"); }
        }

        public override IPageViewModel NavigateNext
        {
            // Each read builds a new progress page whose constructor plans the uninstall, so
            // reading this getter starts the uninstall.
            get { return new UninstallProgressViewModel(Model, InstallViewModel); }
        }

        #endregion
    }
}
