namespace Calretec.ExpertEstimation.Exceptions.Spreading.Allocations
{
    /// <summary>
    /// Represents an exception that occurs when attempting to Allocate Cost Schedule Items 
    /// that aren't a Shared Risk type and aren't a Direct Scheduled Item.
    /// </summary>
    public class DirectScheduleItemsAreNotValidForAllocationException : ScheduleItemsAreNotValidForAllocationException
    {
        /// <summary>
        /// Fixes the schedule kind as "Direct". Any number of line numbers can be reported at once.
        /// </summary>
        public DirectScheduleItemsAreNotValidForAllocationException(params int[] lineNumbers)
            : base("Direct", lineNumbers)
        { }
    }
}
