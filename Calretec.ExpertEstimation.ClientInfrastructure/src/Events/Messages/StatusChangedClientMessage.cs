/*
 * Scoped message carrying an IsUnfinished flag, set by the constructor and still publicly settable
 * afterwards.
 */
using System;

// ReSharper disable CheckNamespace
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages
{
    public class StatusChangedClientMessage : ScopedClientMessageBase
    {
        public StatusChangedClientMessage(Guid scopeId, bool isUnfinished) : base(scopeId)
        {
            IsUnfinished = isUnfinished;
        }

        public bool IsUnfinished { get; set; }
    }
}
