/*
 * Fact recording an update to a matrix cost estimate template, carrying the updated template
 * object, which a private setter fixes after construction.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates
{
    public class MatrixCostEstimateTemplateUpdated : ProjectRelatedFact
    {
        public MatrixCostEstimateTemplateUpdated(Guid projectId,
            MatrixCostEstimateTemplate costEstimateTemplate)
            : base(projectId)
        {
            CostEstimateTemplate = costEstimateTemplate;
        }

        public MatrixCostEstimateTemplate CostEstimateTemplate { get; private set; }
    }
}
