namespace Calretec.ExpertEstimation.ClipboardModel
{
    /// <summary>
    /// Marks a model that can be copied to the clipboard and pasted back.
    /// </summary>
    public interface IAmAClipboardModel
    {
    }
}
