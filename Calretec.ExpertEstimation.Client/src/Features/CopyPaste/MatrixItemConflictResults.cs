using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Gathers the paste requests of a matrix item paste: one per pasted item to add or to merge
    /// into the target matrix, with the clash found for it.
    /// </summary>
    public class MatrixItemConflictResults : CostEstimateConflictResults
    {
        public List<MatrixItemPasteRequest> MatrixItems { get; } = new List<MatrixItemPasteRequest>();

        public override bool HasConflicts => MatrixItems.Any() || base.HasConflicts;
    }
}
