/*
 * Scoped refresh message carrying nothing beyond the scope id it hands to the base class.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.GlobalDefines.UsageTree
{
    public class RefreshDataClientMessage : ScopedClientMessageBase
    {
        public RefreshDataClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
