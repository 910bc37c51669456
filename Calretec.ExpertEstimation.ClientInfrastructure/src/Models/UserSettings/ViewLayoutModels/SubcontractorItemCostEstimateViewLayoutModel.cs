/*
 * Introduces a separate CostEstimateViewLayoutModel subtype without adding any members.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SubcontractorItemCostEstimateViewLayoutModel : CostEstimateViewLayoutModel
	{
		public SubcontractorItemCostEstimateViewLayoutModel()
		{
		}
	}
}
