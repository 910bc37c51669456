namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which resource is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum ResourceResolutionDecision
    {
        KeepProjectItem,
        KeepPasted,
        KeepBothItems,
        IgnorePasted
    }
}
