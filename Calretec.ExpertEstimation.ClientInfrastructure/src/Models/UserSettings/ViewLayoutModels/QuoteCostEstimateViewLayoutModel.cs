/*
 * Adds no members, so it only names a distinct CostEstimateViewLayoutModel subtype.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class QuoteCostEstimateViewLayoutModel : CostEstimateViewLayoutModel
	{
		public QuoteCostEstimateViewLayoutModel()
		{
		}
	}
}
