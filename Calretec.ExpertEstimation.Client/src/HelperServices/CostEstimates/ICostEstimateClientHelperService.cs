/*
 * Answers whether a cost schedule item state or a resource state, either of which may be null,
 * means read-only.
 */
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.HelperServices.CostEstimates
{
    public interface ICostEstimateClientHelperService : IHelperService
    {
        bool IsReadOnlyForState(CostScheduleItemState? state);
        bool IsReadOnlyForState(ResourceState? state);
    }
}
