/*
 * Sealed scoped message with no payload besides the ScopeId handed to its base; it carries no
 * comparison id.
 */
using System;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class SubcontractorComparisonDeletedClientMessage : ScopedClientMessageBase
    {
        public SubcontractorComparisonDeletedClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
