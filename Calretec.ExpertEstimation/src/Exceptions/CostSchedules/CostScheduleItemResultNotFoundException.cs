/*
 * Abstract base for the schedule-item-result-not-found exceptions. Subclasses pass a schedule type
 * word and the Guid, which fill {0} and {1} to give messages like "Overhead Schedule Item Result
 * with Id {id} was not found."
 */
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Exceptions.CostSchedules
{
    public abstract class CostScheduleItemResultNotFoundException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "{0} Schedule Item Result with Id {1} was not found.";
        protected CostScheduleItemResultNotFoundException(string scheduleType, Guid id)
           : base(MessageTemplate.FormatWith(scheduleType, id)) { }
    }
}
