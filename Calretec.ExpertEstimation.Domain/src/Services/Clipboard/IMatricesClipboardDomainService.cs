/*
 * Produces clipboard models for a project's matrices, either whole matrices chosen by id or
 * matrices cut down to their used components.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Clipboard
{
    public interface IMatricesClipboardDomainService
    {
        MatricesClipboardModel GetMatricesForClipboard(Guid projectId, List<Guid> matrixIds);
        /// <summary>
        /// Returns an array, and selects by matrix item identifiers rather than by matrix ids.
        /// </summary>
        MatrixClipboardModel[] GetMatricesWithOnlyUsedComponentsForClipboard(
            Guid projectId,
            List<MatrixItemIdentifier> matrixItemIdentifiers
        );
    }
}
