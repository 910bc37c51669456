namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which take-off set is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum TakeOffSetResolutionDecision
    {
        KeepProjectItem,
        KeepBothItems
    }
}
