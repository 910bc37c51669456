/*
 * Converts a matrix attribute to a flat re-insert model and back. Export copies the id, name,
 * description, attribute type and sort order. Import passes those same values and the project id
 * to the matrix, so the matrix itself recreates the attribute under the model's original id.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class MatrixAttributeReInsertDomainService : DomainService, IMatrixAttributeReInsertDomainService
    {
        public MatrixAttributeReInsertModel ToReInsertModel(MatrixAttribute matrixAttribute)
        {
            // A null attribute is rejected at the start with ArgumentNullException, before any
            // property is read.
            if (matrixAttribute == null)
            {
                throw new ArgumentNullException(nameof(matrixAttribute));
            }

            return new MatrixAttributeReInsertModel
            {
                Id = matrixAttribute.Id,
                Name = matrixAttribute.Name,
                Description = matrixAttribute.Description,
                AttributeType = matrixAttribute.AttributeType,
                SortOrder = matrixAttribute.SortOrder
            };
        }

        public MatrixAttribute FromReInsertModel(Guid projectId, Matrix matrix, MatrixAttributeReInsertModel model)
        {
            return matrix.ReInsertAttribute(projectId, model.Id, model.Name, model.Description, model.AttributeType,
                model.SortOrder);
        }
    }
}
