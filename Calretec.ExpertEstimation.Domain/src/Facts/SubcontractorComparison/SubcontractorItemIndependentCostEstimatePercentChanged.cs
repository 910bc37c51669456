/*
 * Passes the project id, the subcontractor comparison id, the subcontractor id and the
 * ISubcontractorItem, in that order, straight to SubcontractorItemRelatedFact. It stores no
 * percent value and adds no members, so only its type distinguishes it from
 * SubcontractorItemQuotersRateChanged and the base.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorItemIndependentCostEstimatePercentChanged : SubcontractorItemRelatedFact
    {
        public SubcontractorItemIndependentCostEstimatePercentChanged(Guid projectId,
                                                                      Guid subcontractorComparisonId,
                                                                      Guid subcontractorId,
                                                                      ISubcontractorItem subcontractorItem)
            : base(projectId, subcontractorComparisonId, subcontractorId, subcontractorItem)
        {
        }
    }
}
