/*
 * When a take-off set is added, writes the id and name of each of its attributes into the
 * attribute cache under the fact's project id.
 */
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsCreated
{
    public class UpdateTakeOffAttributeCache : EventHandlerBase, IHandle<TakeOffSetAdded>
    {
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public UpdateTakeOffAttributeCache(IUnitOfWork unitOfWork, ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public void Handle(TakeOffSetAdded fact)
        {
            // Makes one add-or-update call per item in the set's TakeOffAttributeList. A set with
            // three attributes makes three calls; an empty list makes none.
            fact.TakeOffSet.TakeOffAttributeList.Items.ForEach(toa => _takeOffAttributeCacheManager.AddOrUpdateAttributeInCache(fact.ProjectId, toa.Id, toa.Name));
        }
    }
}
