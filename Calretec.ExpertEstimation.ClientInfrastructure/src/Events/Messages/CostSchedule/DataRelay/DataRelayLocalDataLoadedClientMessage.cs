/*
 * Scoped message without payload: the constructor forwards its scope identifier unchanged to
 * ScopedClientMessageBase, and nothing else is stored.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.DataRelay
{
    public class DataRelayLocalDataLoadedClientMessage : ScopedClientMessageBase
    {
        public DataRelayLocalDataLoadedClientMessage(Guid scopeId) 
            : base(scopeId)
        {
        }
    }
}
