/*
 * Signals that activities changed. It carries only the scope id passed to ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivitiesChangedClientMessage : ScopedClientMessageBase
    {
        public ActivitiesChangedClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
