/*
 * Converts take-off sets, with or without their attributes, and single take-offs, which need an
 * attribute list passed along with them.
 */
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.TakeOff;
using TakeOffDto = Calretec.ExpertEstimation.WebServices.TakeOff.TakeOffDto;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface ITakeOffSetDtoDomainService
	{
		TakeOffSetDto ToTakeOffSetDto(ITakeOffSet takeOffSet);
		TakeOffDto ToTakeOffDto(ITakeOff takeOff, ITakeOffAttributeList attributeList);
		TakeOffSetWithAttributesDto ToTakeOffSetWithAttributesDto(ITakeOffSet takeOffSet);
	}
}
