/*
 * Declares project-wide matrix queries: every matrix with its items, combined results, names
 * referenced by given matrix items, and template usages.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public interface IMatrixQueryDomainService
    {
        MatrixWithItemsDto[] GetAllForProject(Guid projectId);
        MatrixResultsDto GetAllResultsForProject(Guid projectId);
        /// <summary>
        /// This method and the next take the same list of MatrixItemIdentifier values and return
        /// plain string arrays of names.
        /// </summary>
        string[] GetTakeOffReferenceName(Guid projectId, List<MatrixItemIdentifier> matrixItemIdentifiers);
        string[] GetResourceNamesUsedBy(Guid projectId, List<MatrixItemIdentifier> matrixItemIdentifiers);

        MatrixCostEstimateTemplateUsagesDto GetMatrixCostEstimateTemplateUsages(
            Guid projectId, Guid matrixId, Guid matrixItemId);
    }
}
