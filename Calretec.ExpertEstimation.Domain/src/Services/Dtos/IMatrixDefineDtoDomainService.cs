/*
 * Declares conversion of one matrix define into its MatrixDefineDto.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixDefines;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IMatrixDefineDtoDomainService
{
    MatrixDefineDto ToDto(MatrixDefine matrixAttribute);
}
