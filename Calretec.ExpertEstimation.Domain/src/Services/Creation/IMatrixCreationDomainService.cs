/*
 * Creates matrices in a project and pastes them from clipboard requests.
 */
using System;

using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IMatrixCreationDomainService
    {
        AddMatrixResponse Create(Guid projectId);

        PasteMatricesResponse PasteMatricesFromClipboard(Guid projectId, MatricesPasteRequestDto request);

        /// <summary>
        /// Takes two requests of the same type, the paste request first and the update request
        /// second.
        /// </summary>
        PasteAndUpdateMatricesResponse PasteAndUpdateMatricesFromClipboard(
            Guid projectId,
            MatricesPasteRequestDto pasteRequest,
            MatricesPasteRequestDto updateRequest
        );
    }
}
