namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// What happens to pasted user-defined columns the project lacks.
    /// </summary>
    public enum UserDefinedColumnResolutionDecision
    {
        CreateMerge,
        Discard
    }
}
