/*
 * Declares the mapping between a MatrixDefine and its MatrixDefineReInsertModel in both
 * directions. Turning a model back needs the project id and the concrete Matrix.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Entities.MatricesAggregate.MatrixEntity;
    using Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
    using ExpertEstimation.ReInsert;
    using System;

    public interface IMatrixDefineReInsertDomainService
    {
        MatrixDefineReInsertModel ToReInsertModel(MatrixDefine matrixDefine);
        MatrixDefine FromReInsertModel(Guid projectId, Matrix matrix, MatrixDefineReInsertModel model);
    }
}
