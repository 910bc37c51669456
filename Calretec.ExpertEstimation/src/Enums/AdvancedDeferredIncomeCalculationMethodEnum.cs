/*
 * Advanced deferred income is given either as a value or as a percentage of the contract value.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum AdvancedDeferredIncomeCalculationMethodEnum
    {
        Value,

        [Description("Percentage of Contract Value")]
        PercentageOfContractValue
    }
}
