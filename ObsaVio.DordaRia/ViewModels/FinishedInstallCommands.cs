/*
 * Wraps an action and its enable predicate into a RelayCommand bound as NextCommand; the command
 * parameter is never passed on.
 */
using System;
using System.Windows.Input;
using MVVM;

namespace ObsaVio.DordaRia.ViewModels
{
    public class FinishedInstallCommands : ObservableObject
    {
        public FinishedInstallCommands(Action next, Predicate<object> nextEnabled)
        {
            NextCommand = new RelayCommand(param => next(), nextEnabled);
        }

        public ICommand NextCommand { get; private set; }
    }
}
