/*
 * Builds take-off set conflict results from the decisions alone, without a clipboard model.
 */
namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets
{
    public interface ITakeOffSetResultAggregator
    {
        TakeoffSetConflictResults Process(ConflictResolutionDecisions decisions);
    }
}
