namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which metric is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum MetricResolutionDecision
    {
        KeepProjectItem,
        KeepBothItems
    }
}
