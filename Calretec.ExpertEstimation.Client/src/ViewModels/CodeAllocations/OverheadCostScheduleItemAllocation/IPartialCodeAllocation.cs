/*
 * Pairs a code with the percentage allocated to it; both members can be set, unlike in the
 * direct-cost allocation.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Codes;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations.OverheadCostScheduleItemAllocation
{
    public interface IPartialCodeAllocation
    {
        CodeDataModel Code { get; set; }
        decimal AllocatedPercentage { get; set; }
    }
}
