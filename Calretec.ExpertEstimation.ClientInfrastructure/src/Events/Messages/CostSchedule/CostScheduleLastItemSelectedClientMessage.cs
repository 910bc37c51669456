/*
 * Scoped message with no fields of its own. The constructor forwards scopeId to the scoped base
 * class, so the scope is the only value a sender supplies for it.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleLastItemSelectedClientMessage : ScopedClientMessageBase
    {
        public CostScheduleLastItemSelectedClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
