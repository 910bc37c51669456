/*
 * Scoped request for a parent quantity, returned through the nullable ParentQuantity.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class CostEstimateParentQuantityClientRequest : ScopedClientRequestBase
    {
        public CostEstimateParentQuantityClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        /// <summary>
        /// Stays null until a responder supplies a value.
        /// </summary>
        public decimal? ParentQuantity { get; set; }
    }
}
