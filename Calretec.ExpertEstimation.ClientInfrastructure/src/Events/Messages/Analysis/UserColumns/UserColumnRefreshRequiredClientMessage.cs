/*
 * Asks for a user column refresh. It carries only the scope id passed to ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Analysis.UserColumns
{
    public class UserColumnRefreshRequiredClientMessage : ScopedClientMessageBase
    {
        public UserColumnRefreshRequiredClientMessage(Guid scopeId) : base(scopeId)
        {
        }
    }
}
