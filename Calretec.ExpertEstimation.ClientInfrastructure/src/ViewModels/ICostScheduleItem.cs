/*
 * Read-only shape of a cost schedule row: nullable quantity, duration and duration period type,
 * plus collapsed and summation flags.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels
{
    public interface ICostScheduleItem
    {
        decimal? Quantity { get; }
        bool IsCollapsed { get; }
        bool IsSummation { get; }
        Calretec.ExpertEstimation.Enums.DurationPeriodLength? DurationType { get; }
        decimal? Duration { get; }
    }
}
