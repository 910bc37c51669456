/*
 * Declares deletion of matrices from a project by a list of ids, returning a response.
 */
using Calretec.ExpertEstimation.WebServices.Matrices;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion;

public interface IMatrixDeletionDomainService
{
    RemoveMatricesResponse DeleteMatrices(Guid projectId, List<Guid> matrixIds);
}
