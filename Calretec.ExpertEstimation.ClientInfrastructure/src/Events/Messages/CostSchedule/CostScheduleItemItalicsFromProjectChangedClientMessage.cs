/*
 * Message carrying the ids whose italics-from-project state changed; the constructor keeps the
 * caller's array reference as the read-only UpdatedIds, without copying it.
 */
using Caliburn.Micro;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemItalicsFromProjectChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedIds { get; }

        public CostScheduleItemItalicsFromProjectChangedClientMessage(Guid[] updatedIds)
        {
            UpdatedIds = updatedIds;
        }
    }
}
