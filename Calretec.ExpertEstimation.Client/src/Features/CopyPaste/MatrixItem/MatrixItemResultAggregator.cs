using System.Linq;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem
{
    /// <summary>
    /// Turns the matrix item decisions into paste requests: items that clash with nothing are added;
    /// clashing items are pasted only when the decision is CreateOrMerge (the server adds an item
    /// whose name alone clashes under a unique name and merges an item whose location is taken into
    /// the item there); KeepProjectItem leaves them out.
    /// </summary>
    public class MatrixItemResultAggregator : IMatrixItemResultAggregator
    {
        public MatrixItemConflictResults Process(MatrixItemConflictResolutionDecisions decisions)
        {
            var results = new MatrixItemConflictResults();

            results.MatrixItems.AddRange(decisions.NonConflictingMatrixItems.Select(item => new MatrixItemPasteRequest
            {
                ClipboardModel = item,
                Conflict = MatrixItemConflictType.None
            }));

            if (decisions.DefaultMatrixItemResolutionDecision == MatrixItemResolutionDecision.CreateOrMerge)
            {
                results.MatrixItems.AddRange(decisions.ConflictedMatrixItems.Select(item => new MatrixItemPasteRequest
                {
                    ClipboardModel = item.Key,
                    Conflict = item.Value.Conflict
                }));
            }

            return results;
        }
    }
}
