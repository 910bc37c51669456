/*
 * Scoped request carrying the reason for changing the editing state of the scope given as scopeId.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class ChangeIsEditingClientRequest : ScopedClientRequestBase
    {
        public ChangeIsEditingClientRequest(Guid scopeId, ChangeIsEditingReason reason) : base(scopeId)
        {
            Reason = reason;
        }
        
        public ChangeIsEditingReason Reason { get; set; }
    }
}
