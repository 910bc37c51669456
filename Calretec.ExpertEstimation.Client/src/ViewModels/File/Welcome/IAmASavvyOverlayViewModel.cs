/*
 * Settable heading, skip button visibility and next button text for an overlay view model.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Welcome
{
    public interface IAmASavvyOverlayViewModel
    {
        string Heading { get; set; }

        bool ShowSkipButton { get; set; }

        string NextButtonText { get; set; }
    }
}
