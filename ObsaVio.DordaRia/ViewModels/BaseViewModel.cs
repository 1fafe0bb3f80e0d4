/*
 * Abstract base for installer pages that supplies the defaults: Next and Cancel enabled, "Next" as
 * the button text, no device query and empty progress text. Both navigation hooks allow the move,
 * and each subclass must supply its following page through NavigateNext.
 */
using MVVM;

namespace ObsaVio.DordaRia.ViewModels
{
    public abstract class BaseViewModel : ObservableObject, IPageViewModel
    {
        private bool _nextEnabled;
        private bool _cancelEnabled = true;

        public BaseViewModel()
        {
            _nextEnabled = true;
        }

        #region Properties

        public virtual string NextText
        {
            get
            {
                return "Next";
            }
        }

        public virtual string Title
        {
            get
            {
                return "Title";
            }
        }

        /// <summary>
        /// The setter raises a change notification so bound buttons refresh, and subclasses may
        /// override the getter to fix the value.
        /// </summary>
        public virtual bool NextEnabled
        {
            get { return _nextEnabled; }
            set 
            { 
                _nextEnabled = value;
                NotifyPropertyChanged(() => NextEnabled);
            }
        }

        public virtual bool HasNextPage
        {
            get
            {
                return true;
            }
        }

        #endregion // Properties

        #region Events

        /// <summary>
        /// Hooks return true to let navigation go ahead; overrides return false to block it.
        /// </summary>
        public virtual bool OnNavigateNext()
        {
            return true;
        }

        public virtual bool OnNavigateBack()
        {
            return true;
        }

        #endregion // Events

        #region IPageViewModel Members

        public virtual bool CancelEnabled
        {
            get { return _cancelEnabled; }
            set 
            { 
                _cancelEnabled = value;
                NotifyPropertyChanged(() => CancelEnabled);
            }
        }

        public virtual bool IsQueryingDevices
        {
            get { return false; }
        }

        public virtual string ProgressDesc
        {
            get { return string.Empty; }
        }
        
        /// <summary>
        /// Subclasses return the page shown after Next, or null when none follows, as the downgrade
        /// page does.
        /// </summary>
        public abstract IPageViewModel NavigateNext { get; }
        #endregion
        
    }
}
