namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which matrix item is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum MatrixItemResolutionDecision
    {
        KeepProjectItem,
        CreateOrMerge
    }
}
