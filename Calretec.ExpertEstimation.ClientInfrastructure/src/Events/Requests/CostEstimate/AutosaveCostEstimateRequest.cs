/*
 * Scoped request carrying an autosave storage model in CostEstimate and a FailReason string. The
 * constructor sets only the scope, so both properties start null.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class AutosaveCostEstimateRequest : ScopedClientRequestBase
    {
        public AutosaveCostEstimateRequest(Guid scopeId) : 
            base(scopeId)
        {
        }
        
        public String FailReason { get; set; }
        
        public CostEstimateAutosaveStorageModel CostEstimate { get; set; }

    }
}
