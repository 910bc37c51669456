/*
 * Carries a scope Guid for the base and an IsAvailable flag for comparison analysis, which only
 * the class itself can set.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Analysis
{
    public class QuotationComparisonAnalysisAvailabilityChangedClientMessage : ScopedClientMessageBase
    {
        public QuotationComparisonAnalysisAvailabilityChangedClientMessage(Guid scopeId, bool isAvailable) : base(scopeId)
        {
            IsAvailable = isAvailable;
        }

        public bool IsAvailable { get; private set; }
    }
}
