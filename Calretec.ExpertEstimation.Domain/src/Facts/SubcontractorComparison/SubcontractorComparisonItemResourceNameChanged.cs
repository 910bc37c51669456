/*
 * Passes the project id, the subcontractor comparison id and the ISubcontractorComparisonItem
 * straight to SubcontractorComparisonItemRelatedFact. It adds no members and stores no name, so
 * only its type sets it apart from the base.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public class SubcontractorComparisonItemResourceNameChanged : SubcontractorComparisonItemRelatedFact
    {
        public SubcontractorComparisonItemResourceNameChanged(Guid projectId,
                                                              Guid subcontractorComparisonId,
                                                              ISubcontractorComparisonItem subcontractorComparisonItem)
            : base(projectId, subcontractorComparisonId, subcontractorComparisonItem)
        {
        }
    }
}
