/*
 * Value kinds in a code flow analysis, numbered 0 to 3; only Cost lacks a Description caption.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CodeFlowAnalysisValueTypeEnum
    {
        Cost = 0,
        [Description("Delayed Cost")] DelayedCost = 1,
        [Description("Claim Income")] ClaimIncome = 2,
        [Description("Delayed Income")] DelayedIncome = 3,
    }
}
