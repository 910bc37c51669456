/*
 * Declares a mapping of matrix cost estimate templates to reinsert models one at a time, and back
 * from any number of models at once into an array.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    using Entities.MatricesAggregate.MatrixEntity;
    using Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
    using ExpertEstimation.ReInsert;
    using System;
    using System.Collections.Generic;

    public interface IMatrixCostEstimateTemplateReInsertDomainService
    {
        MatrixCostEstimateTemplateReInsertModel ToReInsertModel(MatrixCostEstimateTemplate matrixCostEstimateTemplate);

        /// <summary>
        /// It takes IMatrix, not the concrete Matrix used by the attribute and define reinsert
        /// services.
        /// </summary>
        MatrixCostEstimateTemplate[] FromReInsertModels(Guid projectId, IMatrix matrix, IEnumerable<MatrixCostEstimateTemplateReInsertModel> models);
    }
}
