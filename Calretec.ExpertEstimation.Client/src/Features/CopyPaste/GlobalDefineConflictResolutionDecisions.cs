using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for pasting global defines; the clashing and free defines are held by the base.
    /// </summary>
    public class GlobalDefineConflictResolutionDecisions : ConflictResolutionDecisions
    {
        public GlobalDefineConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope = ResolutionScope.Global)
            : base(defaultDecisions, resolutionScope)
        {
        }

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
        }
    }
}
