/*
 * Ties the incompatible matrix component base view model to cost-estimate decisions and adds no
 * members.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
// ReSharper disable once CheckNamespace

namespace Calretec.ExpertEstimation.Client.ViewModels.ConflictResolution.CostEstimate
{
    public class IncompatibleMatrixComponentsViewModel : IncompatiableMatrixComponentBaseViewModel<CostEstimateConflictResolutionDecisions>
    {
    }
}
