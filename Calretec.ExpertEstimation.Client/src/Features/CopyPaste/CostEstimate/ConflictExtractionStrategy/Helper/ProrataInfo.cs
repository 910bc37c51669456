namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper
{
    /// <summary>
    /// Stands for a pasted line whose prorata setting differs from the target's; the differences
    /// themselves are held by the DifferenceResult that wraps it.
    /// </summary>
    public class ProrataInfo
    {
    }
}
