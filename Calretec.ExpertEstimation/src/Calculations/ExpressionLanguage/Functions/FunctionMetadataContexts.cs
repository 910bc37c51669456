/*
 * Flag set of function contexts. Each value is a distinct power of two, so several contexts
 * combine into one value, for example CostEstimate | TakeOff is 17. There is no zero member, so a
 * default value matches no named context.
 */
using System;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
    [Flags]
    public enum FunctionMetadataContexts
    {
        CostEstimate = 1,
        DirectCostSchedule = 2,
        OverheadCostSchedule = 4,
        DirectCostScheduleSpread = 8,
        TakeOff = 16,
        ResourceCalculationSheet = 32,
        MetricCalculationSheet = 64,
        DirectCostScheduleEscalation = 128,
        OverheadCostScheduleEscalation = 256
    }
}
