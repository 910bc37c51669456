/*
 * Binds the append-or-replace conflict tab to cost schedule decisions. All behaviour comes from
 * the generic base, which this class only closes over CostScheduleConflictResolutionDecisions and
 * supplies with the event broker.
 */
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.Resource;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostSchedule
{
    /// <summary>
    /// The view is taken from the same-named view model in the CostEstimate namespace rather than a
    /// view of its own.
    /// </summary>
    [UseView(typeof(CostEstimate.CostEstimateAppendOrReplaceViewModel))]
    public class CostEstimateAppendOrReplaceViewModel : CostEstimateAppendOrReplaceBaseViewModel<CostScheduleConflictResolutionDecisions>
    { 
        public CostEstimateAppendOrReplaceViewModel(IClientEventBroker clientEventBroker)
            : base(clientEventBroker)
        {
        }
    }
}
