namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// What a pasted question define takes: its default, a custom value, or a reset.
    /// </summary>
    public enum QuestionDefineResolutionDecision
    {
        UseDefault,
        UseCustomValue,
        Reset
    }
}
