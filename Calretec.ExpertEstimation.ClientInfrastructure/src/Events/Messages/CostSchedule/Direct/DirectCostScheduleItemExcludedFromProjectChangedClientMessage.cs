/*
 * Holds the updated item identifiers as an array stored by reference; the getter-only property is
 * assigned once, in the constructor, and null is not rejected.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemExcludedFromProjectChangedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemExcludedFromProjectChangedClientMessage(Guid[] updatedIds)
        {
            UpdatedIds = updatedIds;
        }

        public Guid[] UpdatedIds { get; }
    }
}
