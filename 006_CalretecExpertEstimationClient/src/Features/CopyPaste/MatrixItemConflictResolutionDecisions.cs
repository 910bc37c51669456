using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Decisions for pasting matrix items.
    /// </summary>
    public class MatrixItemConflictResolutionDecisions : ConflictResolutionDecisions
    {
        public MatrixItemConflictResolutionDecisions(DefaultConflictResolutionDecisions defaultDecisions, ResolutionScope resolutionScope)
            : base(defaultDecisions, resolutionScope)
        {
        }

        public MatrixItemResolutionDecision DefaultMatrixItemResolutionDecision { get; set; }

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
            DefaultMatrixItemResolutionDecision = decisions.DefaultMatrixItemPasteDecision.Decision;
        }
    }
}
