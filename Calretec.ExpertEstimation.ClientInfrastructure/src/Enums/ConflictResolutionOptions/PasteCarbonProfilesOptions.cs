/*
 * The same four-way choice for carbon emission profiles on paste: ask, keep the project's, keep
 * the donor's, or keep both. They are numbered 0 to 3 in that order.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Enums.ConflictResolutionOptions
{
    public enum PasteCarbonProfilesOptions
    {
        [Description("Always ask")]
        AlwaysAsk,
        [Description("Keep project Carbon Emission Profiles")]
        KeepProjectCarbonProfiles,
        [Description("Keep donor Carbon Emission Profiles")]
        KeepDonorCarbonProfiles,
        [Description("Keep both Carbon Emission Profiles")]
        KeepBothCarbonProfiles
    }
}
