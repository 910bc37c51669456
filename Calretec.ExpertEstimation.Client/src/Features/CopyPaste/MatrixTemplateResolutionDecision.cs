namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which matrix template is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum MatrixTemplateResolutionDecision
    {
        KeepProjectItem,
        KeepBothItems
    }
}
