/*
 * Pastes clipboard code sets into the given project and reports the result in a
 * CodeSetsPasteResponse.
 */
using System;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.WebServices.CodeSet;

namespace Calretec.ExpertEstimation.Domain.Services.Paste
{
    public interface ICodeSetPasteDomainService
    {
        CodeSetsPasteResponse PasteCodeSets(Guid projectId, PasteCodeSetsRequest request);
    }
}
