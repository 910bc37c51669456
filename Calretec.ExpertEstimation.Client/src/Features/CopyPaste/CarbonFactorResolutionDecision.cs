namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Which carbon factor is kept when a pasted one clashes with the project's.
    /// </summary>
    public enum CarbonFactorResolutionDecision
    {
        KeepProjectItem,
        KeepDonor,
        KeepBothItems
    }
}
