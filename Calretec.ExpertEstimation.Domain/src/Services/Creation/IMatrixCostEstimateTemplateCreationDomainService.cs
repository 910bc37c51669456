/*
 * Creates and re-inserts cost estimate templates that belong to a matrix of a project.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IMatrixCostEstimateTemplateCreationDomainService
    {
        /// <summary>
        /// templateName defaults to null and the caller supplies the default estimate mode; returns
        /// the entity itself, not a dto.
        /// </summary>
        MatrixCostEstimateTemplate Create(
            Guid projectId,
            Guid matrixId,
            CostEstimateCalculationMode defaultEstimateMode,
            string templateName = null
        );

        /// <summary>
        /// Re-inserts a sequence of models and returns the results as an array of dtos.
        /// </summary>
        MatrixCostEstimateTemplateDto[] ReInsert(
            Guid projectId,
            Guid matrixId,
            IEnumerable<MatrixCostEstimateTemplateReInsertModel> reInsertModels
        );
    }
}
