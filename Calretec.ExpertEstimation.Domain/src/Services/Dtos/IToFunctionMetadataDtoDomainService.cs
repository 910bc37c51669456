/*
 * Turns a matrix attribute paired with a decimal value into a DefineTokenMetadataDto.
 */
using Calretec.ExpertEstimation.Dtos.FunctionMetadata;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IToFunctionMetadataDtoDomainService
	{
		DefineTokenMetadataDto ToDto(MatrixAttribute matrixAttribute, decimal value);
	}
}
