namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Whether pasted items are added to or replace the existing ones.
    /// </summary>
    public enum AppendOrReplaceDecision
    {
        Append,
        Replace
    }
}
