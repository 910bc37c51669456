/*
 * Scoped request pairing a cost estimate line with a resource. Both are captured at construction
 * with private setters, so after creation only the class itself can change them. The constructor
 * stores exactly what it is given.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class SetResourceClientRequest : ScopedClientRequestBase
    {
        public SetResourceClientRequest(Guid scopeId, ICostEstimateLine costEstimateLine, IResource resource) : 
            base(scopeId)
        {
            CostEstimateLine = costEstimateLine;
            Resource = resource;
        }
        
        public ICostEstimateLine CostEstimateLine { get; private set; }
        
        public IResource Resource { get; private set; }
    }
}
