/*
 * Declares matrix item queries: conflicts between existing items and incoming clipboard models,
 * and the matrix with all or selected items.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IMatrixItemQueryDomainService
    {
        /// <summary>
        /// Checks the clipboard models passed in against the matrix and returns one conflict DTO
        /// array.
        /// </summary>
        MatrixItemConflictDto[] GetMatrixItemConflicts(Guid projectId, Guid matrixId,
                                                       IReadOnlyCollection<MatrixItemClipboardModel>
                                                           matrixItemClipboardModels);

        MatrixWithItemsDto GetMatrixItems(Guid projectId, Guid matrixId);
        /// <summary>
        /// This overload restricts the result to the listed item ids and keeps the same DTO shape.
        /// </summary>
        MatrixWithItemsDto GetMatrixItems(Guid projectId, Guid matrixId, List<Guid> matrixItemIds);
    }
}
