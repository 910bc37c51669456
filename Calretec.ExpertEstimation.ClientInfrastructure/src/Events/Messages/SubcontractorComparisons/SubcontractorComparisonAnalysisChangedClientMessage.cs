/*
 * Scoped message carrying a SubcontractorComparisonAnalysisDto; the reference is stored as given,
 * with no null check, and cannot be replaced after construction, while the scope id goes to the
 * base.
 */
using System;
using Calretec.ExpertEstimation.Dtos.SubcontractorComparison;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public class SubcontractorComparisonAnalysisChangedClientMessage : ScopedClientMessageBase
    {
        public SubcontractorComparisonAnalysisChangedClientMessage(Guid scopeId, SubcontractorComparisonAnalysisDto analysis) : base(scopeId)
        {
            Analysis = analysis;
        }

        public SubcontractorComparisonAnalysisDto Analysis { get; }
    }
}
