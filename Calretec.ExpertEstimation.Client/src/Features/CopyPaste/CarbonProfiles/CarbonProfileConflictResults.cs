using Calretec.ExpertEstimation.WebServices.CarbonProfiles;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    /// <summary>
    /// What a carbon profile paste sends once its conflicts are decided.
    /// </summary>
    public class CarbonProfileConflictResults : IHaveConflictStatus
    {
        public PasteCarbonProfilesRequest CarbonProfiles { get; set; }

        public bool HasConflicts => CarbonProfiles?.HasData() == true;
    }
}
