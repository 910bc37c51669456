using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Resolves name clashes of pasted resource calculation templates one at a time with the user.
    /// </summary>
    public interface IResourceTemplateConflictResolutionProcessor
    {
        IEnumerable<ResourceTemplatePasteRequest> ResolveAnyConflicts(ResourceTemplateClipboardModel[] clipboardModels);
    }
}
