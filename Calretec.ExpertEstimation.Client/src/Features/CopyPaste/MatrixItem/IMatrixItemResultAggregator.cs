/*
 * Contract that turns matrix item resolution decisions alone into matrix item conflict results.
 */
namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.MatrixItem
{
    public interface
        IMatrixItemResultAggregator
    {
        MatrixItemConflictResults Process(MatrixItemConflictResolutionDecisions decisions);
    }
}
