/*
 * States of a cost schedule item, numbered 0 to 3; the member Check displays the caption Checked.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CostScheduleItemState
    {
        [Description("Unfinished")] Unfinished = 0,
        [Description("Finished")] Finished =1,
        [Description("Checked")]Check = 2,
        [Description("Provisional")] Provisional = 3
    }
}
