/*
 * Sealed fact for a change to a subcontractor's factor. The comparison id and subcontractor id are
 * taken from the entity passed in.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorFactorChanged : SubcontractorRelatedFact
    {
        /// <summary>
        /// A null subcontractor fails with NullReferenceException before the body runs, because its
        /// members are read for the base call.
        /// </summary>
        public SubcontractorFactorChanged(Guid projectId, Entities.SubcontractorComparisonsAggregate.Subcontractor subcontractor)
                : base(projectId, subcontractor.SubcontractorComparisonId, subcontractor.Id)
        {
            Subcontractor = subcontractor;
        }

        public Entities.SubcontractorComparisonsAggregate.Subcontractor Subcontractor { get; }
    }
}
