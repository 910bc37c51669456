/*
 * Sealed scoped message carrying whether excluded subcontractors are shown; the flag is read-only
 * after construction, and the scope id goes to the base.
 */
using System;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class ShowExcludedSubcontractorsClientMessage : ScopedClientMessageBase
    {
        public ShowExcludedSubcontractorsClientMessage(Guid scopeId, bool showExcluded) : base(scopeId)
        {
            ShowExcluded = showExcluded;
        }

        public bool ShowExcluded { get; }
    }
}
