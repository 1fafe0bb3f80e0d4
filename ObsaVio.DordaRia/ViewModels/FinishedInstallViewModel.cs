/*
 * Final page of the installer wizard, shown once installing is done. Building it turns off cancel
 * on the shared install view model and wires a finish command whose action shuts the install model
 * down. It shows localized header, info and button text, and hides its image on uninstall. Next is
 * always enabled, and there is no page after this one.
 */
using System.Windows;
using MVVM;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WDLocale;
using ObsaVio.DordaRia.Models;



namespace ObsaVio.DordaRia.ViewModels
{
    public class FinishedInstallViewModel : BaseViewModel
    {
        private readonly InstallViewModel InstallViewModel;
        private readonly InstallModel Model;
        public FinishedInstallCommands CommandViewModel
        {
            get;
            private set;
        }

        public FinishedInstallViewModel(
            InstallModel model,
            InstallViewModel installViewModel,
            bool isUninstall = false)
        {
            Model = model;

            this.InstallViewModel = installViewModel;
            this.InstallViewModel.ShowCancel = false;
            // The command runs NextPage, which shuts the model down, and its can-execute check is
            // IsNextEnabled, which is always true, so Finish can always be clicked.
            this.CommandViewModel =
                new FinishedInstallCommands(this.NextPage, this.IsNextEnabled);

            // isUninstall defaults to false, so callers that omit it, such as the install progress
            // page, get a visible image.
            if (isUninstall)
            {
                ImageVisibility = Visibility.Hidden;
            }
            else
            {
                ImageVisibility = Visibility.Visible;
            }
        }

        
        public Visibility ImageVisibility { get; set; }

        protected void NextPage()
        {
            // Shutting the model down is the only work this page does.
            Model.Shutdown();
        }

        protected bool IsNextEnabled(object o)
        {
            return true;
        }

        public string InstallAdditionalInfoText { get; set; }

        #region Page Descriptions

        public string FinishHeader
        {
            get
            {
                return LocaleMgr.Instance.LookupString(
                    "SETUP_COMPLETE_hdr", "VelleTix");
            }
        }

        public string FinishCompleteInfo
        {
            get
            {
                return LocaleMgr.Instance.LookupString(
                    "SETUP_COMPLETE_info", "VelleTix");
            }
        }

        #endregion

        #region INavigation

        public override string NextText
        {
            get
            {
                return LocaleMgr.Instance.LookupString(
                    "Finish_btn", "VelleTix");
            }
            
        }

        public override bool NextEnabled
        {
            get { return true; }
        }

        /// <summary>
        /// Returns true without further checks, so moving on from this page is never blocked here.
        /// </summary>
        public override bool OnNavigateNext()
        {
            return true;
        }

        public override IPageViewModel NavigateNext
        {
            // Null, since no page is built after this one.
            get { return null; }
        }

        #endregion

    }
}
