/*
 * Message carrying the ids whose highlighted-from-project state changed; the constructor keeps the
 * caller's array reference as the read-only UpdatedIds, without copying or checking it.
 */
using Caliburn.Micro;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemHighlightedFromProjectChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedIds { get; }

        public CostScheduleItemHighlightedFromProjectChangedClientMessage(Guid[] updatedIds)
        {
            UpdatedIds = updatedIds;
        }
    }
}
