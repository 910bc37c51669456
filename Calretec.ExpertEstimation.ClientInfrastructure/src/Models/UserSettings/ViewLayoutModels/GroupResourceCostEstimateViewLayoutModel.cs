/*
 * Reuses CostEstimateViewLayoutModel unchanged, as a separate type for group resource estimates.
 */
using PropertyChanged;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class GroupResourceCostEstimateViewLayoutModel : CostEstimateViewLayoutModel
    {
    }
}
