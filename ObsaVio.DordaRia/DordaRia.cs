/*
 * Implements the WiX Burn bootstrapper application that the engine starts through Run. Run shares
 * one dispatcher between the view models and this class, builds the model, and takes a named mutex
 * tied to the bundle version so only one copy goes on. It then starts detection and checks the OS.
 * When a display is requested and no argument marks a silent run, it waits for detection, builds
 * the window and picks its first page. It then pumps the dispatcher, and the finally block quits
 * the engine with 0, or with 3010 when the model asks for a reboot.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using MVVM;
using WDLocale;
using ObsaVio.DordaRia.Models;
using ObsaVio.DordaRia.ViewModels;

[assembly: BootstrapperApplication(typeof(ObsaVio.DordaRia.DordaRia))]

namespace ObsaVio.DordaRia
{
	public class DordaRia : BootstrapperApplication
    {
		/// <summary>
		/// Root view model of the window, created in Run; each page view model gets it and switches
		/// its ShowSkipTour, ShowShield and ShowCancel flags or its CurrentPage.
		/// </summary>
		public static InstallViewModel rootViewModel;

		/// <summary>
		/// Gets the dispatcher for the bootstrapper user experience thread.
		/// </summary>
		public static Dispatcher Dispatcher { get; set; }
		/// <summary>
		/// Gets the shell view.
		/// </summary>
		public static InstallModelWindow View { get; set; }
		/// <summary>
		/// Gets the model.
		/// </summary>
		public static InstallModel Model { get; private set; }
		/// <summary>
		/// Delegate to be invoked on the Dispatcher.
		/// </summary>
		public delegate void SimpleDelegate();
        ManualResetEvent wait = new ManualResetEvent(false);
        /// <summary>
        /// Static so the named mutex stays referenced while Run pumps the dispatcher.
        /// </summary>
        private static Mutex _singleton;

        /// <summary>
        /// Check if OS is supported.
        /// </summary>
        /// <returns>True if OS is supported, false otherwise.</returns>
        private bool IsSupportedOS
        {
            get
            {
                try
                {
                    // && binds tighter than ||, so this reads Major > 5 OR (5.1 AND the service
                    // pack text contains "3"): 6.1 passes, 5.1 with "Service Pack 3" passes, and
                    // 5.1 with "Service Pack 2" or any 5.2 fails.
                    if ((System.Environment.OSVersion.Version.Major > 5 ) || ( System.Environment.OSVersion.Version.Major == 5) && (System.Environment.OSVersion.Version.Minor == 1) && (System.Environment.OSVersion.ServicePack.Contains("3")))
                        return true;

                    return false;
                }
                catch
                {
                    // Any failure while reading the OS version counts as unsupported.
                    return false;
                }
            }
        }

	    /// <summary>
	    /// Returns true at the first command-line argument that InstallModel.ParseIsSilent accepts,
	    /// and false when there are no arguments.
	    /// </summary>
	    private bool IsSilent()
	    {
		    string[] args = Command.GetCommandLineArgs();

			Engine.Log(LogLevel.Verbose, "ParseCommandLine(): ");
		
			for (int i = 0; i < args.Length; ++i)
			{
				if (InstallModel.ParseIsSilent(args[i]))
			    {
				    return true;
			    }
		    }

			return false;
	    }

		/// <summary>
		/// Entry point that is called when the bootstrapper application is ready to run.
		/// </summary>
		protected override void Run()
		{
            try
            {
            Engine.Log(LogLevel.Verbose, "Launching custom DordaRia UX");

            Dispatcher currentDispatcher = Dispatcher.CurrentDispatcher;
            ObservableObject.Dispatcher = currentDispatcher;
            DordaRia.Dispatcher = currentDispatcher;
            Model = new InstallModel(this);

            _singleton = new Mutex(true, "DordaRia" + Model.Version.Major.ToString()+Model.Version.Minor.ToString()+Model.Version.Revision.ToString()+Model.Version.Build.ToString());

            // A zero timeout returns at once; false means another process holds the mutex, and
            // this run leaves through the finally block.
            if (!_singleton.WaitOne(TimeSpan.Zero, true))
            {
                return;
            }

            rootViewModel = new InstallViewModel(Model);

            // Detection starts here; the UI branch blocks on DetectCompleteEvent before it reads
            // Installed, Downgrade or Upgrade to pick a page.
            Engine.Detect();

            if (!IsSupportedOS)
            {
                // Without a UI, an unsupported OS just logs and exits; with a UI, the same check
                // shows a message further down.
                if (Model.Command.Display < Display.Passive)
                {
                    Engine.Log(LogLevel.Verbose, "OS must be >= XP SP3 (service pack 3).");
                    return;
                }
            }


            // Only show a UI when a display is requested and not running silently.
            if ((Model.Command.Display >= Display.Passive) && (!IsSilent()))
            {
                Model.DetectCompleteEvent.WaitOne();

                Engine.Log(LogLevel.Verbose, "Creating a UI.");

                View = new InstallModelWindow();
                Model.hwnd = new WindowInteropHelper(View).Handle;
                
                // Use the window's dispatcher.
                Dispatcher currentUIDispatcher = View.Dispatcher;
                ObservableObject.Dispatcher = currentUIDispatcher;
                DordaRia.Dispatcher = currentUIDispatcher;

                // The splash screen stays up until the window has loaded.
                View.Loaded += delegate
                {
                    // Close the splash screen now that our UI is up.
                    Model.Engine.CloseSplashScreen();
                };

                // Ends the Dispatcher.Run call below, so Run can reach its finally block and quit
                // the engine.
                View.Closed += delegate
                {
                    // Make sure to shut down the UI thread and bootstrapper to ensure the process unwinds.
                    View.Dispatcher.InvokeShutdown();
                };
                if (!IsSupportedOS)
                {
                    // Shows a localized message before leaving; the window is never shown on this
                    // path.
                    MessageBox.Show(LocaleMgr.Instance.LookupString("START_PAGE_SUPPORTED_OS_DESC", "VelleTix"), "", MessageBoxButton.OK, MessageBoxImage.Hand);
                    Engine.Log(LogLevel.Verbose, "OS must be >= XP SP3 (service pack 3).");
                    return;
                }
                
                // The order sets priority: an uninstall request or an installed product wins over
                // a downgrade, and an upgrade only counts when the action is Install.
                if ((LaunchAction.Uninstall == Model.Command.Action) || Model.Installed)
                {
                    rootViewModel.CurrentPage = new UninstallViewModel(Model, rootViewModel);
                }
                else if (Model.Downgrade)
                {
                    rootViewModel.CurrentPage = new DowngradeViewModel(Model, rootViewModel);
                }
                else if ((LaunchAction.Install == Model.Command.Action)
                    && Model.Upgrade)
                {
                    rootViewModel.CurrentPage = new UpgradeViewModel(Model, rootViewModel);
                }
                else
                {
                    rootViewModel.CurrentPage = new WelcomeViewModel(Model, rootViewModel);
                }

                View.DataContext = rootViewModel;
                View.Show();
            }

            // Blocks until the dispatcher is shut down, for example by the window's Closed
            // handler.
            Dispatcher.Run();
            return;

        }
        catch (Exception e)
        {
            // Exceptions are only logged; the finally block still quits the engine.
            Engine.Log(LogLevel.Error, e.ToString());
        }
        finally
        {
            // A reboot request turns into exit code 3010 instead of 0.
            if (Model.RebootRequired)
            {
                Engine.Log(LogLevel.Verbose, "DordaRia: Engine Quit :" + Msi.ERROR_SUCCESS_REBOOT_REQUIRED);
                Engine.Quit(Msi.ERROR_SUCCESS_REBOOT_REQUIRED);
            }
            else
            {
                Engine.Quit(Msi.ERROR_SUCCESS);
            }
        }
		}
	}
}
