namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which currency is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum CurrencyResolutionDecision
    {
        KeepProjectItem,
        KeepPastedItem
    }
}
