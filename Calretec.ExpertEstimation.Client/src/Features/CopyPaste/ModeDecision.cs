namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// How a pasted line in another estimate mode is treated.
    /// </summary>
    public enum ModeDecision
    {
        ConvertPastedLine,
        ConvertEstimate
    }
}
