/*
 * Derives from ManagedDefinesViewLayoutModel without adding members, so its content comes wholly
 * from the base.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
	public class ResourceCalculationSheetManagedDefinesViewLayoutModel : ManagedDefinesViewLayoutModel
	{
		public ResourceCalculationSheetManagedDefinesViewLayoutModel()
		{
		}
	}
}
