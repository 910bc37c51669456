/*
 * Converts a take-off attribute into a TakeOffAttributeMetadataDto through one ToDto method.
 */
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface ITakeOffAttributeDtoDomainService
	{
		TakeOffAttributeMetadataDto ToDto(ITakeOffAttribute takeOffAttribute);
	}
}
