/*
 * Identifies overlay pages by enum value, with None as 0, and gives a metadata contract naming the
 * page a view model provides.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.File.Welcome
{
    public enum OverlayPageComponent
    {
        None,
        SavvyOverlayPageOne,
        SavvyOverlayPageTwo,
        SavvyOverlayPageThree,
        SavvyOverlayPageFour,
        SavvyOverlayPageFive
    }

    public interface ISavvyOverlayPageViewModelMetadata
    {
        OverlayPageComponent Component { get; }
    }
}
