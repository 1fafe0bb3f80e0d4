/*
 * Progress page for removal: constructing it asks the engine to plan an uninstall, which
 * InstallModel then applies, and its texts come from the uninstall locale keys.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WDLocale;
using ObsaVio.DordaRia.Models;

namespace ObsaVio.DordaRia.ViewModels
{
    public class UninstallProgressViewModel : ProgressViewModel
    {
        public UninstallProgressViewModel(InstallModel model, InstallViewModel installViewModel)
            : base(model, installViewModel)
        {
            // Planning starts as a side effect of construction, so creating this page, e.g. by
            // reading UninstallViewModel.NavigateNext, starts the uninstall.
            this.Model.Plan(LaunchAction.Uninstall);
        }

        #region Page Descriptions

        public override string ProgressHeader
        {
            get { return LocaleMgr.Instance.LookupString("UNINSTALLING_hdr", "VelleTix"); }
        }

        public override string ProgressInfo
        {
            get { return LocaleMgr.Instance.LookupString("IS_UNINSTALLING_inf", "VelleTix"); }
        }

        public override string ProgressStatusInfo
        {
            get { return LocaleMgr.Instance.LookupString("IS_UNINSTALLING_STATUS_inf", "VelleTix"); }
        }

        #endregion

        #region INavigation

        public override IPageViewModel NavigateNext
        {
            // Passes true to the finished page; each read of this property builds a new page.
            get { return new FinishedInstallViewModel(this.Model, this.InstallViewModel, true); }
        }

        #endregion
    }
}
