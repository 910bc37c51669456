namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Paste extractors and processors run in ascending ProcessOrder.
    /// </summary>
    public interface IHaveAProcessOrder
    {
        int ProcessOrder { get; }
    }
}
