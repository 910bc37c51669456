/*
 * Derives from ManagedDefinesViewLayoutModel without adding members, so it only supplies a
 * distinct type.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SubcontractorComparisonIndependentCostEstimateManagedDefinesViewLayoutModel : ManagedDefinesViewLayoutModel
	{
		public SubcontractorComparisonIndependentCostEstimateManagedDefinesViewLayoutModel()
		{
		}
	}
}
