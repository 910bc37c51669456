/*
 * Gives ManagedDefinesViewLayoutModel a distinct subtype name and adds no members of its own.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class SubcontractorItemManagedDefinesViewLayoutModel : ManagedDefinesViewLayoutModel
	{
		public SubcontractorItemManagedDefinesViewLayoutModel()
		{
		}
	}
}
