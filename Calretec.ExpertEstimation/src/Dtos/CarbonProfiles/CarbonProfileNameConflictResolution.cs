using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CarbonProfiles
{
    /// <summary>
    /// How a carbon profile name clash is settled during a merge. NoConflict is 0, the enum
    /// default.
    /// </summary>
    [DataContract]
    public enum CarbonProfileNameConflictResolution
    {
        [EnumMember]
        NoConflict = 0,
        /// <summary>
        /// Keep the entity that exists on the current branch version of the profile, and discard the one from the manifest.
        /// </summary>
        [EnumMember]
        KeepExisting = 1,
        /// <summary>
        /// Keep both the entity that exists on the current branch version of the profile as well as the one from the manifest. Rename the conflicting manifest entity and include it in the merge
        /// </summary>
        [EnumMember]
        KeepBoth = 2,
        /// <summary>
        /// Keep the entity that exists in the manifest and discard the one that exists in the current branch version of the profile
        /// </summary>
        [EnumMember]
        KeepDonor = 3
    }
}
