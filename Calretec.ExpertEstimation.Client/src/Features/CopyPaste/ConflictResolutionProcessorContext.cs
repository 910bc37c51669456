namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Carries the decisions of one paste between the steps of a conflict resolution processor.
    /// </summary>
    public abstract class ConflictResolutionProcessorContext<TDecisions>
        where TDecisions : ConflictResolutionDecisions
    {
        public TDecisions Decisions { get; set; }
    }
}
