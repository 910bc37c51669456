/*
 * Sealed scoped message carrying an integer level, stored as given with no range check and
 * get-only afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific
{
    public sealed class ExpandCollapseToLevelClientMessage : ScopedClientMessageBase
    {
        public int Level { get; }

        public ExpandCollapseToLevelClientMessage(Guid scopeId, int level) : base(scopeId)
        {
            Level = level;
        }
    }
}
