using System;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Exceptions.Spreading.Allocations
{
    /// <summary>
    /// Subclasses supply the schedule kind. The line numbers are joined with ", ", so 3, 7 gives
    /// "(Line Numbers 3, 7)".
    /// </summary>
    public abstract class ScheduleItemsAreNotValidForAllocationException : Exception, IAmAnExpertEstimationException
    {
        private const string MessageTemplate = "{0} Schedule Item (Line Numbers {1}) is not valid for allocation.";

        /// <summary>
        /// With no line numbers, the parentheses in the message contain nothing.
        /// </summary>
        protected ScheduleItemsAreNotValidForAllocationException(string scheduleType, params int[] lineNumbers)
            : base(MessageTemplate.FormatWith(scheduleType, string.Join(", ", lineNumbers)))
        { }
    }
}
