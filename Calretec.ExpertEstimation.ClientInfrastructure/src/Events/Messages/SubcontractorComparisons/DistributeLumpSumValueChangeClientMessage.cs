/*
 * Sealed scoped message that declares nothing beyond its constructor, which passes the ScopeId to
 * the base.
 */
using System;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class DistributeLumpSumValueChangeClientMessage : ScopedClientMessageBase
    {
        public DistributeLumpSumValueChangeClientMessage(Guid scopeId) : base(scopeId) { }
    }
}
