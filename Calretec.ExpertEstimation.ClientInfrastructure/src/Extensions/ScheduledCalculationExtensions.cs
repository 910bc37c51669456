using System.Linq;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    /// <summary>
    /// The calculation stages run in the order of their ScheduledCalculationType values (levels),
    /// so a stage waits on every stage before it.
    /// </summary>
    public static class ScheduledCalculationExtensions
    {
        /// <summary>
        /// True when the calculation, or a stage it waits on (None aside), is among the scheduled ones.
        /// </summary>
        public static bool IsCalculationOrPrereqScheduled(this IEnumerable<ScheduledCalculationType> scheduledCalculationTypes, ScheduledCalculationType calculationType)
        {
            return scheduledCalculationTypes != null
                && scheduledCalculationTypes.Any(t => t != ScheduledCalculationType.None && t <= calculationType);
        }
    }
}
