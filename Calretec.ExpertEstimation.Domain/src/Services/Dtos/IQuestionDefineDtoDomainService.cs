/*
 * Converts question defines into DTOs, either a whole IQuestionDefines collection into a list DTO
 * or one define into its own DTO. The aliases fix the namespace each of these names comes from.
 */
using Calretec.ExpertEstimation.Interfaces;
using IQuestionDefine = Calretec.ExpertEstimation.Interfaces.IQuestionDefine;
using QuestionDefineDto = Calretec.ExpertEstimation.Dtos.CostEstimates.QuestionDefineDto;
using QuestionDefineListDto = Calretec.ExpertEstimation.Dtos.CostEstimates.QuestionDefineListDto;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IQuestionDefineDtoDomainService
	{
		QuestionDefineListDto ToDto(IQuestionDefines defines);
		QuestionDefineDto ToDto(IQuestionDefine define);
	}
}
