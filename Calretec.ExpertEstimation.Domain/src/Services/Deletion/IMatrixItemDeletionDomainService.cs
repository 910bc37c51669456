/*
 * Declares deletion of items from one matrix in a project by a list of item ids, returning a
 * response.
 */
using Calretec.ExpertEstimation.WebServices.Matrices;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IMatrixItemDeletionDomainService
{
    DeleteMatrixItemsResponse DeleteMatrixItems(Guid projectId, Guid matrixId, List<Guid> matrixItemIds);
}
