namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which carbon profile is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum CarbonProfileResolutionDecision
    {
        KeepProjectItem,
        KeepDonor,
        KeepBothItems
    }
}
