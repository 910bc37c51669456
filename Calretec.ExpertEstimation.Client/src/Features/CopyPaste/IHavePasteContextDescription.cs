namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Clipboard contexts and paste strategies that carry a description of where the paste goes
    /// (shown in the paste and conflict dialogs).
    /// </summary>
    public interface IHavePasteContextDescription
    {
        string ContextDescription { get; set; }
    }
}
