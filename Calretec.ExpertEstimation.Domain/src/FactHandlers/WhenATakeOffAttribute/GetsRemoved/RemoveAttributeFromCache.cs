/*
 * When a take-off attribute is removed, drops it from the attribute cache by its id.
 */
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.GetsRemoved
{
    public class RemoveAttributeFromCache : EventHandlerBase, IHandle<TakeOffAttributeRemoved>
    {
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public RemoveAttributeFromCache(IUnitOfWork unitOfWork, ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public void Handle(TakeOffAttributeRemoved fact)
        {
            // Removal takes only the attribute id, read from RemovedTakeOffAttribute. Unlike the
            // add-or-update calls, the fact's project id is not passed.
            _takeOffAttributeCacheManager.RemoveAttributeFromCache(fact.RemovedTakeOffAttribute.Id);
        }
    }
}
