/*
 * Scoped request with a nullable ParentDuration, which stays null until set. The constructor also
 * sets MustBeHandled to false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class ParentDurationClientRequest : ScopedClientRequestBase
    {
        public ParentDurationClientRequest(Guid scopeId) : 
            base(scopeId)
        {
            MustBeHandled = false;
        }
        
        public decimal? ParentDuration { get; set; }
    }
}
