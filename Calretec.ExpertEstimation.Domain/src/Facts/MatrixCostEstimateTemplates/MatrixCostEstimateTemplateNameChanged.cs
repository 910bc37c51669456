/*
 * Records that a matrix cost estimate template's name changed, passing the project id to the base
 * fact and keeping the whole template object, which stays publicly settable.
 */
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixCostEstimateTemplates;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.MatrixCostEstimateTemplates
{
    public class MatrixCostEstimateTemplateNameChanged : ProjectRelatedFact
    {
        public MatrixCostEstimateTemplateNameChanged(Guid projectId, MatrixCostEstimateTemplate template) : base(projectId)
        {
            Template = template;
        }

        public MatrixCostEstimateTemplate Template { get; set; }
    }
}
