/*
 * Carries one item identifier and a line number. Both have private setters, so nothing outside
 * this class can change them once constructed.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct
{
    public class DirectCostScheduleItemRowUpdatedClientMessage : ClientMessageBase
    {
        public DirectCostScheduleItemRowUpdatedClientMessage(
            Guid id,
            int lineNumber)
        {
            Id = id;
            LineNumber = lineNumber;
        }

        public Guid Id { get; private set; }
        public int LineNumber { get; private set; }
    }
}
