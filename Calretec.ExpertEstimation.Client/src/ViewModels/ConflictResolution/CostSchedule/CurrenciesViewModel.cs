/*
 * Currency conflict tab for cost schedule decisions, taking all its behaviour from
 * CurrenciesBaseViewModel and implementing the cost schedule resolution-tab interface.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    /// <summary>
    /// Reuses the view of the Resource namespace's CurrenciesViewModel.
    /// </summary>
    [UseView(typeof(Resource.CurrenciesViewModel))]
    public class CurrenciesViewModel : CurrenciesBaseViewModel<CostScheduleConflictResolutionDecisions>, IAmAConflictResolutionViewModel<CostScheduleConflictResolutionDecisions>
    {
        public CurrenciesViewModel(IClientEventBroker eventBroker)
            : base(eventBroker)
        {
        }
    }
}
