/*
 * Keeps the take-off attribute cache in line with a rename. It hands the fact's project id,
 * attribute id and new name to the cache manager's add-or-update call.
 */
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffs;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffAttribute.ChangesName
{
    public class UpdateTakeOffAttributeCache : EventHandlerBase, IHandle<TakeOffAttributeNameChanged>
    {
        /// <summary>
        /// Injected cache manager. This handler only writes to it and never reads from it.
        /// </summary>
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public UpdateTakeOffAttributeCache(IUnitOfWork unitOfWork, ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public void Handle(TakeOffAttributeNameChanged fact)
        {
            // AddAttributeToCache makes the same call on creation. A rename and a creation
            // therefore write the cache the same way: project id, attribute id, name.
            _takeOffAttributeCacheManager.AddOrUpdateAttributeInCache(fact.ProjectId, fact.TakeOffAttributeId, fact.Name);
        }
    }
}
