namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate.ConflictExtractionStrategy.Helper
{
    /// <summary>
    /// Stands for a pasted line whose estimate mode differs from the target cost estimate's; the
    /// differences themselves are held by the DifferenceResult that wraps it.
    /// </summary>
    public class ModeInfo
    {
    }
}
