/*
 * Supplies the data relay overview tab. It adds nothing to OverviewBaseViewModel and reuses the
 * Resource overview view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.DataRelay
{
    [UseView(typeof(Resource.OverviewViewModel))]
    public class OverviewViewModel : OverviewBaseViewModel<DataRelayConflictResolutionDecisions>, IAmAConflictResolutionViewModel<DataRelayConflictResolutionDecisions>
    {
        public OverviewViewModel()
        {
        }
    }
}
