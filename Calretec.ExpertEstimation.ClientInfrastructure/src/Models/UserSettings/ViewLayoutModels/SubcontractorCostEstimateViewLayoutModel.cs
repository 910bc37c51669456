/*
 * Adds nothing to CostEstimateViewLayoutModel, serving only as a separate subtype.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SubcontractorCostEstimateViewLayoutModel : CostEstimateViewLayoutModel
	{
		public SubcontractorCostEstimateViewLayoutModel()
		{
		}
	}
}
