/*
 * Display periods numbered 0 (None) through 7 (Yearly) in declaration order. Quarterly and
 * Bianually carry labels that differ from their names.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CashFlowDisplayPeriod
    {
        None,
        Days,
        Weeks,
        Fortnights,
        Months,

        [Description("Quarter Years")]
        Quarterly,

        [Description("Half Yearly")]
        Bianually,
        
        Yearly
    }
}
