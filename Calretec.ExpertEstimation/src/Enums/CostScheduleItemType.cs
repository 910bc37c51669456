/*
 * Whether a schedule item is contributing (0) or rate only (1).
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CostScheduleItemType
    {
        [Description("Contributing")] Contributing =0,
        [Description("Rate Only")] RateOnly =1
    }
}
