namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which matrix define is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum MatrixDefineResolutionDecision
    {
        KeepProjectItem,
        KeepBothItems
    }
}
