/*
 * Scoped message adding no fields of its own. The constructor only forwards scopeId to
 * ScopedClientMessageBase, so a handler gets nothing here beyond what that base class holds for
 * the resource update.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemResourceUpdatedClientMessage : ScopedClientMessageBase
    {
        public CostScheduleItemResourceUpdatedClientMessage(Guid scopeId)
            : base(scopeId)
        {
        }
    }
}
