/*
 * Declares the matrix reinsert mapping: one IMatrix becomes one MatrixReInsertModel, while the
 * reverse takes a list of models for a project and returns a ReInsertMatricesResponse.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Entities.MatricesAggregate.MatrixEntity;
    using WebServices.Matrices;
    using System;
    using System.Collections.Generic;
    using ExpertEstimation.ReInsert;

    public interface IMatrixReInsertDomainService
    {
        MatrixReInsertModel ToReInsertModel(IMatrix matrix);

        ReInsertMatricesResponse FromReInsertModel(Guid projectId, List<MatrixReInsertModel> models);
    }
}
