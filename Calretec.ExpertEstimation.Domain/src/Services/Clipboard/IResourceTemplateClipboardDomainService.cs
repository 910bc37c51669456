/*
 * Converts a resource calculation template and its calculation-sheet result into one clipboard
 * model; the caller supplies both.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface IResourceTemplateClipboardDomainService
    {
        ResourceTemplateClipboardModel ToClipboardModel(
            IResourceCalculationTemplate template,
            IResourceCalculationSheetCalculationResult result
        );
    }
}
