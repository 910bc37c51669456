/*
 * Abstract base for facts about one item of one subcontractor. It adds the item object below the
 * subcontractor level of the chain.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison
{
    public abstract class SubcontractorItemRelatedFact : SubcontractorRelatedFact
    {
        protected SubcontractorItemRelatedFact(Guid projectId, Guid subcontractorComparisonId,
                                               Guid subcontractorId, ISubcontractorItem subcontractorItem)
                : base(projectId, subcontractorComparisonId, subcontractorId)
        {
            SubcontractorItem = subcontractorItem;
        }
        
        /// <summary>
        /// The setter is private, so only this constructor assigns the item. Derived facts pass the
        /// item through.
        /// </summary>
        public ISubcontractorItem SubcontractorItem { get; private set; }
    }
}
