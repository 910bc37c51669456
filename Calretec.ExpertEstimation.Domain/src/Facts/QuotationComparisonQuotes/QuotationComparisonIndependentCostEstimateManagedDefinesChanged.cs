/*
 * Reports changed managed defines of an independent cost estimate, locating it by project,
 * comparison id and quoter id and carrying the new defines model; every property except the base
 * project id stays publicly settable after construction.
 */
using Calretec.ExpertEstimation.Interfaces.CostEstimate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.QuotationComparisonQuotes
{
    public class QuotationComparisonIndependentCostEstimateManagedDefinesChanged : ProjectRelatedFact
    {        
        public QuotationComparisonIndependentCostEstimateManagedDefinesChanged(Guid projectId, Guid comparisonId, Guid quoterId, IManagedDefinesDomainModel managedDefines) : base(projectId)
        {
            ComparisonId = comparisonId;
            QuoterId = quoterId;
            ManagedDefines = managedDefines;
        }

        public Guid ComparisonId { get; set; }

        public Guid QuoterId { get; set; }

        public IManagedDefinesDomainModel ManagedDefines { get; set; }
    }
}
