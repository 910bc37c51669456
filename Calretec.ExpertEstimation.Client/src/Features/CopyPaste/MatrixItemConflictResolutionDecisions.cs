using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;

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

        /// <summary>
        /// Pasted items that clash with an item of the target matrix (its location is taken, or
        /// only its name), with the clash the server found.
        /// </summary>
        public Dictionary<MatrixItemClipboardModel, MatrixItemConflictDto> ConflictedMatrixItems { get; } = new Dictionary<MatrixItemClipboardModel, MatrixItemConflictDto>();

        /// <summary>
        /// Pasted items that clash with nothing in the target matrix.
        /// </summary>
        public List<MatrixItemClipboardModel> NonConflictingMatrixItems { get; } = new List<MatrixItemClipboardModel>();

        public override bool HasConflicts => base.HasConflicts || ConflictedMatrixItems.Any();

        protected override void SetAdditionalDefaults(DefaultConflictResolutionDecisions decisions)
        {
            DefaultMatrixItemResolutionDecision = decisions.DefaultMatrixItemPasteDecision.Decision;
        }
    }
}
