/*
 * Sealed project fact with a collection of comparison calculation results. It derives straight
 * from ProjectRelatedFact, so it has no single comparison id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorComparisonResultsCalculated : ProjectRelatedFact
    {
        public SubcontractorComparisonResultsCalculated(
            Guid projectId,
            IReadOnlyCollection<ISubcontractorComparisonCalculationResult> results) : base(projectId)
        {
            Results = results;
        }

        /// <summary>
        /// This is the caller's collection reference, exposed through a read-only interface but not
        /// copied.
        /// </summary>
        public IReadOnlyCollection<ISubcontractorComparisonCalculationResult> Results { get; }
    }
}
