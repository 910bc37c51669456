/*
 * Scoped request with no state beyond the scope id passed to its base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class SaveClientRequest : ScopedClientRequestBase
    {
        public SaveClientRequest(Guid scopeId) : 
            base(scopeId)
        {
        }
    }
}
