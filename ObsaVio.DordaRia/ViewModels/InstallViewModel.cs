/*
 * Shell view model holding the current wizard page, with Next and Cancel commands whose
 * availability follows that page's NextEnabled and CancelEnabled. Next asks the page through
 * OnNavigateNext and, if it agrees, replaces it with its NavigateNext page; Cancel either flags
 * the shared InstallModel to stop a running job or shuts the application down.
 */
using System.Windows.Input;
using MVVM;
using WDLocale;
using ObsaVio.DordaRia.Models;

namespace ObsaVio.DordaRia.ViewModels
{
    public class InstallViewModel : ObservableObject
    {
        private readonly InstallModel Model;
        private IPageViewModel _currentPage;
        private bool _showShield;
        private bool _showCancel = true;

        public InstallViewModel(InstallModel model)
        {
            Model = model;
            // Both commands report themselves unavailable while no page is set.
            NextCommand = new RelayCommand(param => Next(), param => CurrentPage != null && CurrentPage.NextEnabled);
            CancelCommand = new RelayCommand(param => Cancel(), param => CurrentPage != null && CurrentPage.CancelEnabled);
        }

        #region Properties

        public IPageViewModel CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;
                NotifyPropertyChanged(() => CurrentPage);
            }
        }

        public bool ShowSkipTour { get; set; }

        public bool ShowShield
        {
            get { return _showShield; }
            set
            {
                _showShield = value;
                NotifyPropertyChanged(() => ShowShield);
            }
        }

        public bool ShowCancel
        {
            get { return _showCancel; }
            set
            {
                _showCancel = value;
                NotifyPropertyChanged(() => ShowCancel);
            }
        }

        public string CancelText
        {
            get { return LocaleMgr.Instance.LookupString("CANCEL_btn", "VelleTix"); }
        }

        #endregion

        #region Commands

        public ICommand NextCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        private void Next()
        {
            if (CurrentPage.OnNavigateNext())
            {
                // NavigateNext is read once here; on pages that build a new page in that getter,
                // every read gives a fresh instance.
                CurrentPage = CurrentPage.NavigateNext;
            }
        }

        private void Cancel()
        {
            // During a progress page cancelling only sets the flag that OnProgress passes on to
            // the engine; on any other page the dispatcher is shut down at once.
            if (CurrentPage is ProgressViewModel)
            {
                Model.CancelRequested = true;
            }
            else
            {
                Model.Shutdown();
            }
        }

        #endregion
    }
}
