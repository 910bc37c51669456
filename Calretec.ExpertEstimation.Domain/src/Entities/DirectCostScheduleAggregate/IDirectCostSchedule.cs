using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate
{
    /// <summary>
    /// The direct cost schedule of a project; its lines are stored as shards.
    /// </summary>
    public interface IDirectCostSchedule : IShardOwner<IDirectCostScheduleItem>, IGetPersisted
    {
    }
}
