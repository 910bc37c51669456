/*
 * Message carrying the set of user column ids whose values changed on direct cost items. The set
 * instance is stored as given and can be replaced later through the public setter.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class DirectCostScheduleItemUserColumnValuesChangedClientMessage : ClientMessageBase
    {
        public ISet<Guid> UpdatedColumnIds { get; set; }

        public DirectCostScheduleItemUserColumnValuesChangedClientMessage(ISet<Guid> updatedColumnIds)
        {
            UpdatedColumnIds = updatedColumnIds;
        }
    }
}
