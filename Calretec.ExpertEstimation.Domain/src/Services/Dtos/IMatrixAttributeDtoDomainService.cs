/*
 * Declares conversion of one matrix attribute into its MatrixAttributeMetadataDto.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IMatrixAttributeDtoDomainService
{
    MatrixAttributeMetadataDto ToDto(MatrixAttribute matrixAttribute);
}
