/*
 * Tells whether a scheduled calculation type is deferred, using the Defer flag of its
 * CalculationTypeAttribute and giving false when none is found.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Calretec.ExpertEstimation.Enums;

    public static class EnumExtensions
    {
        public static bool IsDeferred(this ScheduledCalculationType calculationType)
        {
            var attribute = calculationType.GetAttribute<CalculationTypeAttribute>();
            return attribute?.Defer ?? false;
        }
    }
}
