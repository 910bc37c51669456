/*
 * Carries the calculation sheet results produced for a project's metrics. The list is stored as
 * the given reference, so changes made to it elsewhere show through this fact.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Models.Metrics;

namespace Calretec.ExpertEstimation.Domain.Facts.Metrics
{
    public class MetricsCalculated : ProjectRelatedFact
    {
        public MetricsCalculated(Guid projectId, List<IMetricCalculationSheetCalculationResultDomainModel> results) : base(projectId)
        {
            Results = results;
        }

        public List<IMetricCalculationSheetCalculationResultDomainModel> Results { get; private set; }
    }
}
