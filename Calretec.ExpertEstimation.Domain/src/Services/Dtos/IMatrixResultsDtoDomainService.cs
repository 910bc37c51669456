/*
 * Converts matrix calculation results into DTOs at three levels: a whole set of matrices, a single
 * item, and all items of one matrix.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IMatrixResultsDtoDomainService
	{
		/// <summary>
		/// Results are supplied keyed by matrix name.
		/// </summary>
		MatrixResultsDto ToMatrixResultsDto(Matrices matrices, Dictionary<string, IMatrixCalculationResult> resultsByMatrixName);
		MatrixItemCalculationResultDto ToMatrixItemCalculationResultDto(MatrixCostEstimateTemplate matrixCostEstimateTemplate, IMatrixItemCalculationResult result);
		/// <summary>
		/// Returns the item DTOs as a dictionary keyed by string rather than as a list.
		/// </summary>
		IDictionary<string, MatrixItemCalculationResultDto> ToMatrixItemCalculationResultDtos(IMatrix matrix, IEnumerable<IMatrixItemCalculationResult> results);
	}
}
