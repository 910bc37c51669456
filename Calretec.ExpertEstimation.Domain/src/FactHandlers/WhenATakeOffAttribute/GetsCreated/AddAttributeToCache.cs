/*
 * When a take-off attribute is created, writes its id and name into the attribute cache under the
 * fact's project id.
 */
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.GetsCreated
{
    public class AddAttributeToCache : EventHandlerBase, IHandle<TakeOffAttributeAdded>
    {
        /// <summary>
        /// The rename handler and the take-off set handlers make the same add-or-update call on
        /// this cache manager.
        /// </summary>
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public AddAttributeToCache(IUnitOfWork unitOfWork, ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public void Handle(TakeOffAttributeAdded fact)
        {
            // Id and name are read from the NewTakeOffAttribute object on the fact, not from flat
            // fact fields. A null NewTakeOffAttribute throws here before the cache is touched.
            _takeOffAttributeCacheManager.AddOrUpdateAttributeInCache(fact.ProjectId, fact.NewTakeOffAttribute.Id, fact.NewTakeOffAttribute.Name);
        }
    }
}
