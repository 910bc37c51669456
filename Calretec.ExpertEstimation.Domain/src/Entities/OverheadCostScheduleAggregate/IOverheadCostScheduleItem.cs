using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate
{
    /// <summary>
    /// A line of the overhead cost schedule; it has the members of every cost schedule line and
    /// none of its own, so direct and overhead lines can be told apart by type.
    /// </summary>
    public interface IOverheadCostScheduleItem : ICostScheduleItem
    {
    }
}
