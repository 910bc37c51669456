/*
 * Maps a matrix attribute's id, owning matrix id, name, description, attribute type and sort order
 * onto a MatrixAttributeMetadataDto, field by field, with no lookups or validation.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class MatrixAttributeDtoDomainService : DomainService, IMatrixAttributeDtoDomainService
    {
        public MatrixAttributeMetadataDto ToDto(MatrixAttribute matrixAttribute)
        {
            return new MatrixAttributeMetadataDto
            {
                Id = matrixAttribute.Id,
                MatrixId = matrixAttribute.MatrixId,
                Name = matrixAttribute.Name,
                Description = matrixAttribute.Description,
                AttributeType = matrixAttribute.AttributeType,
                SortOrder = matrixAttribute.SortOrder
            };
        }
    }
}
