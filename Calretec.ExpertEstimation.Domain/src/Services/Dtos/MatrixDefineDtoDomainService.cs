/*
 * Copies a matrix define's name, matrix id, description, value and sort order into a
 * MatrixDefineDto. No Id property is assigned on the DTO.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class MatrixDefineDtoDomainService : DomainService, IMatrixDefineDtoDomainService
    {
        public MatrixDefineDto ToDto(MatrixDefine matrixDefine)
        {
            return new MatrixDefineDto
            {
                Name = matrixDefine.Name,
                MatrixId = matrixDefine.MatrixId,
                Description = matrixDefine.Description,
                Value = matrixDefine.Value,
                SortOrder = matrixDefine.SortOrder
            };
        }
    }
}
