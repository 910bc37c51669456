namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which global define is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum GlobalResolutionDecision
    {
        KeepProjectItem,
        KeepBothItems
    }
}
