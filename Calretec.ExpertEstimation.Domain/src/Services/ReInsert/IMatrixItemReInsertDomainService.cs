/*
 * Declares the mapping between a MatrixItem and its MatrixItemReInsertModel. The reverse direction
 * takes the project id and an IMatrix rather than the concrete Matrix.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Entities.MatricesAggregate.MatrixEntity;
    using Entities.MatricesAggregate.MatrixEntity.MatrixItems;
    using ExpertEstimation.ReInsert;
    using System;
    
    public interface IMatrixItemReInsertDomainService
    {
        MatrixItemReInsertModel ToReInsertModel(MatrixItem matrixItem);

        MatrixItem FromReInsertModel(Guid projectId, IMatrix matrix, MatrixItemReInsertModel model);
    }
}
