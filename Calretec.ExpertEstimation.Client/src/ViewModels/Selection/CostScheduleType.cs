/*
 * Two kinds of cost schedule, each with display text in a Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Selection
{
    public enum CostScheduleType
    {
        [Description("Direct Costs")]
        DirectCostSchedule,

        [Description("Overhead Costs")]
        OverheadCostSchedule
    }
}
