namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Gathers the paste requests of a matrix item paste; the cost estimate results hold them all.
    /// </summary>
    public class MatrixItemConflictResults : CostEstimateConflictResults
    {
    }
}
