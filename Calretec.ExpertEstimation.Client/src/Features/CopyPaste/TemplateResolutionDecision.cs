namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which resource calculation template is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum TemplateResolutionDecision
    {
        None,
        KeepProjectItem,
        KeepBothItems
    }
}
