/*
 * Message carrying a new string value for one user column of one schedule item, with both ids set
 * by the constructor.
 */
using Caliburn.Micro;
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ItemNotes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule
{
    public class CostScheduleItemUserColumnValueChangedClientMessage : ClientMessageBase
    {
        /// <summary>
        /// Unlike the other two properties, this one has a public setter, so a handler may
        /// overwrite the id after construction.
        /// </summary>
        public Guid ScheduleItemId { get; set; }

        public Guid UserColumnId { get; private set; }

        public string Value { get; private set; }

        public CostScheduleItemUserColumnValueChangedClientMessage(
            Guid scheduleItemId,
            Guid userColumnId,
            string value)
        {
            ScheduleItemId = scheduleItemId;
            UserColumnId = userColumnId;
            Value = value;
        }
    }
}
