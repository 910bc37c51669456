/*
 * Four choices for carbon emission factors on paste: ask, keep the project's, keep the donor's, or
 * keep both. The values run from 0 to 3 in declared order.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum PasteCarbonFactorsOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Carbon Emission Factors")]
        KeepProjectCarbonFactors,
        [Description("Keep donor Carbon Emission Factors")]
        KeepDonorCarbonFactors,
        [Description("Keep both Carbon Emission Factors")]
        KeepBothCarbonFactors
    }
}
