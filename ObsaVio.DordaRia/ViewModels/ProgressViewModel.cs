/*
 * Base for pages shown while the engine works: it hides the shield on the shared InstallViewModel,
 * keeps Next disabled and holds the Progress percentage that InstallModel.OnProgress writes.
 * Subclasses supply the header and info texts.
 */
using System.Windows;
using ObsaVio.DordaRia.Models;

namespace ObsaVio.DordaRia.ViewModels
{
    public abstract class ProgressViewModel : BaseViewModel
    {
        protected readonly InstallViewModel InstallViewModel;
        protected readonly InstallModel Model;
        private int _progress;

        protected ProgressViewModel(InstallModel model, InstallViewModel installViewModel)
        {
            Model = model;

            installViewModel.ShowShield = false;
            InstallViewModel = installViewModel;
        }

        #region Properties

        public virtual Visibility ImageVisibility
        {
            get { return Visibility.Hidden; }
        }

        public abstract string ProgressHeader { get; }

        public abstract string ProgressInfo { get; }

        public abstract string ProgressStatusInfo { get; }

        public override bool NextEnabled
        {
            get { return false; }
        }

        public int Progress
        {
            get { return _progress; }
            set
            {
                // Written from engine progress events; raising the change notice is what lets a
                // bound view show each new value.
                _progress = value;
                NotifyPropertyChanged(() => Progress);
            }
        }

        #endregion
    }
}
