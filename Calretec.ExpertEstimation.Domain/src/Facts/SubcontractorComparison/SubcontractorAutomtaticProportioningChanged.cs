/*
 * Sealed fact for a subcontractor's proportioning setting. The comparison id and subcontractor id
 * are read from the entity itself, so they always match the entity's own ids.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public sealed class SubcontractorAutomtaticProportioningChanged : SubcontractorRelatedFact
    {
        /// <summary>
        /// A null subcontractor throws NullReferenceException here, while the base constructor's
        /// arguments are being evaluated.
        /// </summary>
        public SubcontractorAutomtaticProportioningChanged(Guid projectId, Entities.SubcontractorComparisonsAggregate.Subcontractor subcontractor)
                : base(projectId, subcontractor.SubcontractorComparisonId, subcontractor.Id)
        {
            Subcontractor = subcontractor;
        }

        public Entities.SubcontractorComparisonsAggregate.Subcontractor Subcontractor { get; }
    }
}
