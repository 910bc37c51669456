/*
 * Scoped request that carries only its scope id and adds no members of its own.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class SaveRequest : ScopedClientRequestBase
    {
        public SaveRequest(Guid scopeId) : 
            base(scopeId)
        {
        }
    }
}
