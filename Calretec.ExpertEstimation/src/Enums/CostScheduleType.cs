/*
 * The two cost schedule kinds: direct costs at 0 and overhead costs at 1.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CostScheduleType
    {
        [Description("Direct Costs")] DirectCostSchedule = 0,
        [Description("Overhead Costs")] OverheadCostSchedule = 1
    }
}
