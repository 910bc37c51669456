/*
 * Carries a scope Guid for the base and an int version hash that any holder of the message can
 * overwrite later.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary
{
    public class VersionHashChangedClientMessage : ScopedClientMessageBase
    {
        public VersionHashChangedClientMessage(Guid scopeId, int versionHash) : base(scopeId)
        {
            VersionHash = versionHash;
        }

        public int VersionHash { get; set; }
    }
}
