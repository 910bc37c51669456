/*
 * Pairs a scope id, passed to ScopedClientMessageBase, with the new show-critical-path flag. The
 * getter-only property fixes the flag once the message is constructed.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ShowCriticalPathStateChangedClientMessage : ScopedClientMessageBase
    {
        public bool ShowCriticalPath { get; }

        public ShowCriticalPathStateChangedClientMessage(Guid scopeId, bool showCriticalPath) : base(scopeId)
        {
            ShowCriticalPath = showCriticalPath;
        }
    }
}
