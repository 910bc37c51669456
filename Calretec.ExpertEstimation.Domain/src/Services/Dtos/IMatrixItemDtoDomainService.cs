/*
 * Turns a matrix item, its calculation result, attributes, rates and project-use data into a
 * MatrixItemDto.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixAttributes;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
	public interface IMatrixItemDtoDomainService
	{
		/// <summary>
		/// Takes an attribute array and an explicit quantity; both rates are nullable, so a missing
		/// rate is passed as null.
		/// </summary>
		MatrixItemDto ToDto(MatrixItem matrixItem, IMatrixItemCalculationResult result, MatrixAttribute[] attributes, decimal quantity, decimal? calculatedRate, decimal? sellRate,
			MatrixItemUseInProjectDto useInProject);

		/// <summary>
		/// Takes an attribute sequence and a cost estimate template in place of an explicit
		/// quantity.
		/// </summary>
		MatrixItemDto ToDto(MatrixItem matrixItem, IMatrixItemCalculationResult result, IEnumerable<MatrixAttribute> attributes, MatrixCostEstimateTemplate template, decimal? calculatedRate,
			decimal? sellRate, MatrixItemUseInProjectDto useInProject);
	}
}
