using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    /// <summary>
    /// Decisions for pasting carbon profiles: the clashing and the free profiles are held by the
    /// base.
    /// </summary>
    public class CarbonProfilesConflictResolutionDecisions : ConflictResolutionDecisions
    {
        public CarbonProfilesConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope = ResolutionScope.Default)
            : base(defaultDecisions, resolutionScope)
        {
        }

        public int CarbonProfilesConflictCount => ConflictedCarbonProfiles.Count;

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
        }
    }
}
