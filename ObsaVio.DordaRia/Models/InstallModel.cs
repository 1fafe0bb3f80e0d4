/*
 * Wraps the WiX bootstrapper engine: the constructor subscribes to its detect, plan, apply and
 * progress events and records what detection finds (an existing install, a related bundle to
 * upgrade or downgrade). When no window is to be shown, finishing detection plans the command-line
 * action by itself; otherwise the view models call Plan. A successful plan goes straight to Apply
 * with hwnd as the parent window, and both a failed plan and a finished apply go to Complete.
 * Complete either shuts the dispatcher down or moves the root view model's current page on to its
 * next page. CancelRequested is shared with the view models and becomes a cancel result at the
 * next progress event.
 */
using System;
using System.Linq;
using System.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using WDLocale;
using ObsaVio.DordaRia.ViewModels;

namespace ObsaVio.DordaRia.Models
{
    public class InstallModel
    {
        /// <summary>
        /// Handed to Engine.Apply as soon as a plan succeeds, so it has to be set before planning
        /// starts.
        /// </summary>
        public IntPtr hwnd;
        public bool Installed;
        /// <summary>
        /// Set by InstallViewModel.Cancel while a progress page shows; OnProgress answers the
        /// engine with Cancel while it is true, and Complete uses it to pick the cancelled text
        /// over the failure text.
        /// </summary>
        public bool CancelRequested;

        public InstallModel(BootstrapperApplication application)
        {
            Engine = application.Engine;
            Command = application.Command;
            Version = Engine.VersionVariables["WixBundleVersion"];
            // Starts unset and is set once in OnDetectComplete, so code can wait on it before
            // reading Installed, Upgrade, Downgrade or InstalledBundleVersion.
            DetectCompleteEvent = new ManualResetEvent(false);

            // Installed is taken at the start of detection, before any related bundle is reported.
            application.DetectBegin += (sender, e) => Installed = e.Installed;
            application.DetectRelatedBundle += OnDetectRelatedBundle;
            application.DetectComplete += OnDetectComplete;
            application.PlanComplete += OnPlanComplete;
            application.ApplyComplete += OnApplyComplete;
            application.Progress += OnProgress;
        }

        #region Properties

        public Engine Engine { get; private set; }

        public Command Command { get; private set; }

        public Version Version { get; private set; }

        public ManualResetEvent DetectCompleteEvent { get; private set; }

        public bool Downgrade { get; private set; }

        public bool Upgrade { get; private set; }

        public Version InstalledBundleVersion { get; private set; }

        public bool RebootRequired { get; private set; }

        /// <summary>
        /// No window is shown: the model runs the whole job itself.
        /// </summary>
        private bool NoUI
        {
            // Any Display value ordered below Passive, or a /silent or -silent argument anywhere
            // on the command line, means no window; /SILENT also matches because case is ignored.
            get { return Command.Display < Display.Passive || Command.GetCommandLineArgs().Any(ParseIsSilent); }
        }

        #endregion

        public static bool ParseIsSilent(string arg)
        {
            // Only a whole argument matches: "-Silent" does, "/silent:1" does not.
            return "/silent".Equals(arg, StringComparison.OrdinalIgnoreCase) || "-silent".Equals(arg, StringComparison.OrdinalIgnoreCase);
        }

        public void Plan(LaunchAction action)
        {
            Engine.Plan(action);
        }

        public void Shutdown()
        {
            DordaRia.Dispatcher.InvokeShutdown();
        }

        #region Engine events

        private void OnDetectRelatedBundle(object sender, DetectRelatedBundleEventArgs e)
        {
            // Only downgrade and major-upgrade relations are recorded; both keep the other
            // bundle's version, so with several related bundles the last one reported wins.
            if (e.Operation == RelatedOperation.Downgrade)
            {
                Downgrade = true;
                InstalledBundleVersion = e.Version;
            }
            else if (e.Operation == RelatedOperation.MajorUpgrade)
            {
                Upgrade = true;
                InstalledBundleVersion = e.Version;
            }
        }

        private void OnDetectComplete(object sender, DetectCompleteEventArgs e)
        {
            // Signalled first, so waiters wake whether or not a plan follows; in silent mode the
            // command-line action is planned without any page asking for it.
            DetectCompleteEvent.Set();
            if (NoUI)
            {
                Plan(Command.Action);
            }
        }

        private void OnPlanComplete(object sender, PlanCompleteEventArgs e)
        {
            // A negative status is an error and ends the job; zero or more applies the plan at
            // once.
            if (e.Status >= 0)
            {
                Engine.Apply(hwnd);
            }
            else
            {
                Complete(e.Status);
            }
        }

        private void OnApplyComplete(object sender, ApplyCompleteEventArgs e)
        {
            // Only RestartRequired counts; any other restart value leaves RebootRequired false.
            RebootRequired = e.Restart == ApplyRestart.RestartRequired;
            Complete(e.Status);
        }

        private void OnProgress(object sender, ProgressEventArgs e)
        {
            // The percentage is only shown when the current page is a progress page; on any other
            // page it is dropped.
            ProgressViewModel page = DordaRia.rootViewModel.CurrentPage as ProgressViewModel;
            if (page != null)
            {
                page.Progress = e.OverallPercentage;
            }
            if (CancelRequested)
            {
                // The engine is told to stop by setting Result on the event args it passed in.
                e.Result = Result.Cancel;
            }
        }

        /// <summary>
        /// Ends the job: shuts down without a window, else moves the progress page on to its next page.
        /// </summary>
        private void Complete(int status)
        {
            if (NoUI)
            {
                Shutdown();
                return;
            }
            // Invoke runs the page change on the dispatcher's thread and waits for it to finish.
            DordaRia.Dispatcher.Invoke(new Action(() =>
            {
                IPageViewModel next = DordaRia.rootViewModel.CurrentPage.NavigateNext;
                // A negative status gives the next page a reason text: the cancelled string if
                // cancel was asked for, else the failure string with the status filled into its
                // format placeholder, e.g. -5.
                if (status < 0)
                {
                    ((FinishedInstallViewModel)next).InstallAdditionalInfoText = CancelRequested
                        ? LocaleMgr.Instance.LookupString("SETUP_CANCELLED_info", "VelleTix")
                        : String.Format(LocaleMgr.Instance.LookupString("SETUP_FAILED_info", "VelleTix"), status);
                }
                DordaRia.rootViewModel.CurrentPage = next;
            }));
        }

        #endregion
    }
}
