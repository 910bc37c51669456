/*
 * Carries a dictionary from resource Guid to decimal value, stored by reference and replaceable
 * through a public setter.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons.Resources
{
    public class QuotationResourceQuantityUpdatedClientMessage : ClientMessageBase
    {
        public QuotationResourceQuantityUpdatedClientMessage(Dictionary<Guid, decimal> resourceValues)
        {
            ResourceValues = resourceValues;
        }

        public Dictionary<Guid, decimal> ResourceValues { get; set; }
    }
}
