/*
 * Like the local-data counterpart, holds nothing beyond the scope identifier, which is passed
 * straight to ScopedClientMessageBase.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.DataRelay
{
    public class DataRelaySourceDataLoadedClientMessage : ScopedClientMessageBase
    {
        public DataRelaySourceDataLoadedClientMessage(Guid scopeId) 
            : base(scopeId)
        {
        }
    }
}
