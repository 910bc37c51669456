/*
 * Message carrying the ids whose bold-from-project state changed; the constructor keeps the given
 * array reference, so the sender's array and UpdatedIds are the same object.
 */
using Caliburn.Micro;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemBoldFromProjectChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedIds { get; }

        public CostScheduleItemBoldFromProjectChangedClientMessage(Guid[] updatedIds)
        {
            UpdatedIds = updatedIds;
        }
    }
}
