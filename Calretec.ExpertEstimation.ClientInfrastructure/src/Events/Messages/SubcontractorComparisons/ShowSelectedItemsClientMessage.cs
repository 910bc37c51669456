/*
 * Sealed scoped message carrying whether only selected items are shown; the flag is read-only
 * after construction, and the scope id goes to the base.
 */
using System;
// ReSharper disable CheckNamespace

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.SubcontractorComparisons
{
    public sealed class ShowSelectedItemsClientMessage : ScopedClientMessageBase
    {
        public ShowSelectedItemsClientMessage(Guid scopeId, bool showSelectedItems) : base(scopeId)
        {
            ShowSelectedItems = showSelectedItems;
        }

        public bool ShowSelectedItems { get; }
    }
}
