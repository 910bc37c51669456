/*
 * Fact carrying the original resource usage from an estimated costs calculation; its single
 * get-only property is set in the constructor.
 */
using System;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.Domain.Facts.EstimatedCosts
{
    public class EstimatedCostsResultsCalculated : ProjectRelatedFact
    {
        public ResourceUsage OriginalResourceUsage { get; }

        public EstimatedCostsResultsCalculated(Guid projectId, ResourceUsage originalResourceUsage) :
            base(projectId) {

            OriginalResourceUsage = originalResourceUsage;
        }
    }
}
