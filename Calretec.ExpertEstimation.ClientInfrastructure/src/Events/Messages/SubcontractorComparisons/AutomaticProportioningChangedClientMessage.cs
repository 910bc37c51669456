/*
 * Sealed scoped message carrying whether proportioning is automatic; the flag is read-only after
 * construction, and the scope id goes to the base.
 */
using System;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class AutomaticProportioningChangedClientMessage : ScopedClientMessageBase
    {
        public AutomaticProportioningChangedClientMessage(Guid scopeId, bool isAutomatic) : base(scopeId)
        {
            IsAutomatic = isAutomatic;
        }

        public bool IsAutomatic { get; }
    }
}
