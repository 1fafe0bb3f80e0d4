/*
 * Wizard page contract: Next text, button states, a veto hook and the following page.
 */
namespace ObsaVio.DordaRia.ViewModels
{
    public interface IPageViewModel
    {
        string NextText { get; }

        bool NextEnabled { get; }

        bool CancelEnabled { get; }

        bool OnNavigateNext();

        IPageViewModel NavigateNext { get; }
    }
}
