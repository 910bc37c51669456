/*
 * Holds a list of added item identifiers and a separate scope reference identifier. Because it
 * derives from ClientMessageBase, not a scoped base, it stores the scope reference itself.
 */
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead
{
    public class OverheadCostScheduleItemRowsAddedClientMessage : ClientMessageBase
    {
        public OverheadCostScheduleItemRowsAddedClientMessage(List<Guid> itemIds, Guid scopeReferenceId)
        {
            ItemIds = itemIds;
            ScopeReferenceId = scopeReferenceId;
        }

        public List<Guid> ItemIds { get; }
        public Guid ScopeReferenceId { get; }
    }
}
