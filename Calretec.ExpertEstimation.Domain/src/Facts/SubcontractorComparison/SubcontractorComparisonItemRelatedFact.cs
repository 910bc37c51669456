/*
 * Abstract base for facts about one item of a subcontractor comparison. It adds the item object to
 * the project id and comparison id that it inherits. Its constructor is protected, so only derived
 * facts can create it.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public abstract class SubcontractorComparisonItemRelatedFact : SubcontractorComparisonRelatedFact
    {
        protected SubcontractorComparisonItemRelatedFact(Guid projectId, Guid subcontractorComparisonId, ISubcontractorComparisonItem subcontractorComparisonItem)
                : base(projectId, subcontractorComparisonId)
        {
            SubcontractorComparisonItem = subcontractorComparisonItem;
        }
        
        public ISubcontractorComparisonItem SubcontractorComparisonItem { get; }
    }
}
