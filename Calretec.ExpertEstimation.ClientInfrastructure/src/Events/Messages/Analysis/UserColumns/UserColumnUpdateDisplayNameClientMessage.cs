/*
 * Signals a user column display name update. It carries only the scope id passed to
 * ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.UserColumns
{
    public class UserColumnUpdateDisplayNameClientMessage : ScopedClientMessageBase
    {
        public UserColumnUpdateDisplayNameClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
