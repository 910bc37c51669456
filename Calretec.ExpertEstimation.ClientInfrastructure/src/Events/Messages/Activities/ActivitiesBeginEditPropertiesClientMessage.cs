/*
 * Marks the start of activity property editing. It carries only the scope id, which the
 * constructor passes to ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class ActivitiesBeginEditPropertiesClientMessage : ScopedClientMessageBase
    {
        public ActivitiesBeginEditPropertiesClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
