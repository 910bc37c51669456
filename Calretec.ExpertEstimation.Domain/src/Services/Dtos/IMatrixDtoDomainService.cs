/*
 * Declares building matrix DTOs. A plain DTO comes from the concrete Matrix type. DTOs with items
 * come from an IMatrix together with its calculation result and spread results within a project.
 */
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos;

public interface IMatrixDtoDomainService
{
    MatrixDto ToMatrixDto(Matrix matrix);
    MatrixWithItemsDto ToMatrixWithItemsDto(Guid projectId, IMatrix matrix, IMatrixCalculationResult matrixCalculationResult, MatrixSpreadResults matrixSpreadResults);
    /// <summary>
    /// Same inputs as the previous overload, plus a list of matrix item ids.
    /// </summary>
    MatrixWithItemsDto ToMatrixWithItemsDto(Guid projectId, IMatrix matrix, IMatrixCalculationResult matrixCalculationResult, MatrixSpreadResults matrixSpreadResults, List<Guid> matrixItemIds);
}
