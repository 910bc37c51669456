namespace Calretec.ExpertEstimation.Exceptions.Spreading.Allocations
{
    /// <summary>
    /// Represents an exception that occurs when attempting to Allocate Cost Schedule Items 
    /// that aren't a Shared Risk type and aren't a Overhead Scheduled Item.
    /// </summary>
    public class OverheadScheduleItemsAreNotValidForAllocationException : ScheduleItemsAreNotValidForAllocationException
    {
        /// <summary>
        /// Fixes the schedule kind as "Overhead". Any number of line numbers can be reported at
        /// once.
        /// </summary>
        public OverheadScheduleItemsAreNotValidForAllocationException(params int[] lineNumbers)
            : base("Overhead", lineNumbers)
        { }
    }
}
