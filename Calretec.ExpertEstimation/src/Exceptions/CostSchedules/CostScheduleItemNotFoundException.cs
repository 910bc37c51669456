/*
 * Abstract base for the schedule-item-not-found exceptions. Its protected constructor takes a
 * schedule type word from a subclass plus the item Guid, producing "Direct Schedule Item with Id
 * {id} was not found."
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostSchedules
{
    public abstract class CostScheduleItemNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "{0} Schedule Item with Id {1} was not found.";
        protected CostScheduleItemNotFoundException(string scheduleType, Guid id)
           : base(MessageTemplate.FormatWith(scheduleType, id)) { }
    }
}
