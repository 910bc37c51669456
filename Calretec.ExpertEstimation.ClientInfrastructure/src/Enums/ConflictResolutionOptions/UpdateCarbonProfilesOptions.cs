/*
 * Mirrors PasteCarbonProfilesOptions with four members numbered 0 to 3 but is its own type, so
 * converting between the two needs a cast.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum UpdateCarbonProfilesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Carbon Emission Factors")]
        KeepProjectCarbonProfiles,
        [Description("Keep donor Carbon Emission Factors")]
        KeepDonorCarbonProfiles,
        [Description("Keep both Carbon Emission Factors")]
        KeepBothCarbonProfiles
    }
}
