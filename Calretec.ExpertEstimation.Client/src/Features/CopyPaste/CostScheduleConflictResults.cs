namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Gathers the paste requests of a cost schedule item paste; the cost estimate results hold
    /// them all.
    /// </summary>
    public class CostScheduleConflictResults : CostEstimateConflictResults
    {
    }
}
