/*
 * A concrete overhead cost schedule layout that adds nothing to CostScheduleViewLayoutModelBase.
 */
using PropertyChanged;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings.ViewLayoutModels
{
    public class OverheadCostScheduleViewLayoutModel : CostScheduleViewLayoutModelBase
    {
    }
}
