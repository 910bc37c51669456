/*
 * Advanced deferred income is processed either on a specified day or with the next progress claim.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum AdvancedDeferredIncomeProcessingMethod
    {
        [Description("On Day Specified")]
        OnDaySpecified,

        [Description("With next Progress Claim")]
        WithProgressClaim
    }
}
