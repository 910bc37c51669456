/*
 * Re-inserts defines from a sequence of models into a matrix entity that the caller passes in, not
 * one found by id.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IMatrixDefineCreationService
    {
        void ReInsert(Guid projectId, Matrix matrix, IEnumerable<MatrixDefineReInsertModel> reInsertModels);
    }
}
