using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource
{
    /// <summary>
    /// Overview tab of the resource paste popup; its view serves the other popups' overviews.
    /// </summary>
    public class OverviewViewModel : OverviewBaseViewModel<ConflictResolutionDecisions>, IAmAConflictResolutionViewModel<ConflictResolutionDecisions>
    {
    }
}
