using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for pasting metric calculation sheet lines: the global defines and take-off sets
    /// they use, held by the base.
    /// </summary>
    public class MetricCalculationSheetConflictResolutionDecisions : ConflictResolutionDecisions
    {
        public MetricCalculationSheetConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions)
            : base(defaultDecisions, ResolutionScope.Global)
        {
        }

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
        }
    }
}
