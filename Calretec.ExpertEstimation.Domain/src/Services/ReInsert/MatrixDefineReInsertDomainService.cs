/*
 * Converts a matrix define to a re-insert model and back. The model carries the name, description,
 * value and sort order but no id, so import adds the define to the matrix through AddDefine rather
 * than restoring an identity.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.ReInsert;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class MatrixDefineReInsertDomainService : DomainService, IMatrixDefineReInsertDomainService
    {
        public MatrixDefineReInsertModel ToReInsertModel(MatrixDefine matrixDefine)
        {
            return new MatrixDefineReInsertModel
            {
                Name = matrixDefine.Name,
                Description = matrixDefine.Description,
                Value = matrixDefine.Value,
                SortOrder = matrixDefine.SortOrder
            };
        }

        public MatrixDefine FromReInsertModel(Guid projectId, Matrix matrix, MatrixDefineReInsertModel model)
        {
            // The argument order differs from the model's: AddDefine takes the value before the
            // description.
            return matrix.AddDefine(projectId,model.Name,model.Value,model.Description, model.SortOrder);
        }
    }
}
