namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Whether the code allocations of pasted items are pasted too.
    /// </summary>
    public enum CodeAllocationDecision
    {
        IncludeAllocations,
        IgnoreAllocations
    }
}
