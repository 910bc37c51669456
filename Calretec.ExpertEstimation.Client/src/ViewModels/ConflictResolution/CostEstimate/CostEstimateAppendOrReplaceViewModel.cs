/*
 * Ties the generic append-or-replace base view model to cost-estimate conflict decisions and adds
 * no behaviour of its own. The event broker it receives goes straight to the base constructor, so
 * all append-or-replace handling lives in the base class.
 */
using Calretec.ExpertEstimation.Client.Features;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    using static CostEstimateConflictResolutionDecisions.AppendOrReplaceScheduleResolutionDecision;

    public class CostEstimateAppendOrReplaceViewModel : CostEstimateAppendOrReplaceBaseViewModel<CostEstimateConflictResolutionDecisions>
    {
        public CostEstimateAppendOrReplaceViewModel(IClientEventBroker clientEventBroker)
            : base(clientEventBroker)
        {
        }
    }
}
