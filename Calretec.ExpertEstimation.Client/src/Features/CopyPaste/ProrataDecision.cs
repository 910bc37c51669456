namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// How a pasted prorata line is treated.
    /// </summary>
    public enum ProrataDecision
    {
        LeavePastedLine,
        AlterPastedLine
    }
}
