/*
 * Two sealed scoped client messages, each carrying a HideExcludedItems flag with the scope id, one
 * for a change and one for the initial state. The flag is a public readonly field, fixed in the
 * constructor.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Shared
{
    public sealed class HideExcludedItemsStateChangedClientMessage : ScopedClientMessageBase
    {
        public readonly bool HideExcludedItems;

        public HideExcludedItemsStateChangedClientMessage(Guid scopeId, bool hideExcludedItems) : base(scopeId)
        {
            HideExcludedItems = hideExcludedItems;
        }
    }

    /// <summary>
    /// Same shape as the changed message; a separate type lets subscribers tell the first value
    /// from later changes.
    /// </summary>
    public sealed class HideExcludedItemsStateInitializedClientMessage : ScopedClientMessageBase
    {
        public readonly bool HideExcludedItems;

        public HideExcludedItemsStateInitializedClientMessage(Guid scopeId, bool hideExcludedItems) : base(scopeId)
        {
            HideExcludedItems = hideExcludedItems;
        }
    }
}
