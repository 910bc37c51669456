/*
 * Adds no members, giving a distinct ManagedDefinesViewLayoutModel subtype for its own view's
 * settings.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class QuotationComparisonQuotationManagedDefinesViewLayoutModel : ManagedDefinesViewLayoutModel
	{
		public QuotationComparisonQuotationManagedDefinesViewLayoutModel()
		{
		}
	}
}
