/*
 * Reuses ManagedDefinesViewLayoutModel unchanged, as a distinct type for direct schedule items.
 */
using PropertyChanged;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class DirectScheduleItemManagedDefinesViewLayoutModel : ManagedDefinesViewLayoutModel
    {
    }
}
