/*
 * Message naming the ids whose hidden state changed; UpdatedIds is getter-only and holds the same
 * array reference passed to the constructor.
 */
using Caliburn.Micro;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemIsHiddenChangedClientMessage : ClientMessageBase
    {
        public Guid[] UpdatedIds { get; }

        public CostScheduleItemIsHiddenChangedClientMessage(Guid[] updatedIds)
        {
            UpdatedIds = updatedIds;
        }
    }
}
