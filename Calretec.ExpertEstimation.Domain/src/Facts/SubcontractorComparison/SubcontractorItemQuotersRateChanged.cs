/*
 * Passes the project id, comparison id, subcontractor id and ISubcontractorItem unchanged to
 * SubcontractorItemRelatedFact. It stores no rate value and adds no members, so only its type sets
 * it apart from the base.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorItemQuotersRateChanged : SubcontractorItemRelatedFact
    {
        public SubcontractorItemQuotersRateChanged(Guid projectId,
                                                   Guid subcontractorComparisonId,
                                                   Guid subcontractorId,
                                                   ISubcontractorItem subcontractorItem)
            : base(projectId, subcontractorComparisonId, subcontractorId, subcontractorItem)
        {
        }
    }
}
