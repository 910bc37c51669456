/*
 * Scoped request carrying three ids: matrix, matrix item and template. Each is settable and
 * Guid.Empty after construction, so an unset id looks the same as an empty one.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate
{
    public class MatrixItemCostEstimateDetailsClientRequest : ScopedClientRequestBase
    {
        public MatrixItemCostEstimateDetailsClientRequest(Guid scopeId) : 
            base(scopeId)
        {
        }
        
        public Guid MatrixId { get; set; }

        public Guid MatrixItemId { get; set; }
        
        public Guid MatrixItemCostEstimateTemplateId { get; set; }
    }
}
