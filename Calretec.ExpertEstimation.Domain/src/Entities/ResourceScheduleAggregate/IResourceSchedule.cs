using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
    /// <summary>
    /// The resource schedule of a project; its resources are stored as shards.
    /// </summary>
    public interface IResourceSchedule : IShardOwner<IUpdatableResource>, IGetPersisted
    {
    }
}
