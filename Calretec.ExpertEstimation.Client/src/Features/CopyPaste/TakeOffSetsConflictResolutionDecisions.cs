/*
 * Conflict-resolution decisions for take-off sets, scoped to naming only. It adds no defaults
 * beyond the base ones, and ShouldShowWindow always answers false.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public class TakeOffSetsConflictResolutionDecisions : ConflictResolutionDecisions
    {
        public TakeOffSetsConflictResolutionDecisions(ConflictResolutionDecisionsMapper.DefaultConflictResolutionDecisions defaultDecisions) : base(defaultDecisions, ResolutionScope.Naming)
        {
        }

        protected override void SetAdditionalDefaults(ConflictResolutionDecisionsMapper.DefaultConflictResolutionDecisions decisions)
        {
        }

        protected override bool ShouldShowWindow()
        {
            return false;
        }
    }
}
