/*
 * Builds two kinds of spread result DTO, and each builder's only input is a project id.
 */
using System;
using Calretec.ExpertEstimation.Dtos.SpreadAnalysis;
using Calretec.ExpertEstimation.Dtos.Spread;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface ISpreadResultsDtoDomainService
	{
		SpreadCalculationResultDto ToDto(Guid projectId);
		SpreadingResultsDto GetSpreadResultsDto(Guid projectId);
	}
}
