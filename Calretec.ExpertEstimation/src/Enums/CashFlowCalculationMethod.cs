/*
 * Cash flow is calculated from scheduled activities (0) or from quantities over time (1).
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CashFlowCalculationMethod
    {
        [Description("Scheduled Activities")]
        ScheduledActivities,

        [Description("Quantities Over Time")]
        QuantitiesOverTime
    }
}
