/*
 * Declares the mapping of a MatrixAttribute to a MatrixAttributeReInsertModel and back. The
 * reverse direction also takes the project id and the concrete Matrix.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Entities.MatricesAggregate.MatrixEntity;
    using Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
    using ExpertEstimation.ReInsert;
    using System;

    public interface IMatrixAttributeReInsertDomainService
    {
        MatrixAttributeReInsertModel ToReInsertModel(MatrixAttribute matrixAttribute);
        MatrixAttribute FromReInsertModel(Guid projectId, Matrix matrix, MatrixAttributeReInsertModel model);
    }
}
