/*
 * Converts a take-off set into its clipboard model; no project id is passed.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface ITakeOffSetClipboardDomainService
    {
        TakeOffSetClipboardModel ToClipboardModel(ITakeOffSet set);
    }
}
