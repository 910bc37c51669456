/*
 * Sealed scoped message carrying an integer level, stored as given with no range check and
 * get-only afterwards.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific
{
    public sealed class CollapseToLevelClientMessage : ScopedClientMessageBase
    {
        public int Level { get; }

        public CollapseToLevelClientMessage(Guid scopeId, int level) : base(scopeId)
        {
            Level = level;
        }
    }
}
