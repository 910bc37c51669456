/*
 * Weighting choice for a schedule item; EnteredPercentage is implicitly 1, following ItemValue at
 * 0.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CostScheduleItemWeighting
    {
        [Description("Item Value")] ItemValue =0,
        [Description("Entered Percentage")] EnteredPercentage
    }
}
