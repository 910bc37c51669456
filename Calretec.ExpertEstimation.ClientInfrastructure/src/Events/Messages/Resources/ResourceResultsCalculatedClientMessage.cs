/*
 * Client message listing the ids of resources whose results were calculated; the array is kept as
 * passed behind a get-only property.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources
{
    public class ResourceResultsCalculatedClientMessage : ClientMessageBase
    {
        public Guid[] CalculatedIds { get; }

        public ResourceResultsCalculatedClientMessage(Guid[] calculatedIds)
        {
            CalculatedIds = calculatedIds;
        }
    }
}
