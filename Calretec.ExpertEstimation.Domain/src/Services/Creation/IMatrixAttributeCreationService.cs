/*
 * Declares re-inserting matrix attributes into a given matrix of a project from a sequence of
 * re-insert models; it returns nothing.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IMatrixAttributeCreationService
    {
        void ReInsert(Guid projectId, Matrix matrix, IEnumerable<MatrixAttributeReInsertModel> reInsertModels);
    }
}
