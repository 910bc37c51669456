/*
 * When a take-off set is pasted, writes each of its attributes' id and name into the attribute
 * cache under the fact's project id.
 */
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsPasted
{
    public class UpdateTakeOffAttributeCache : EventHandlerBase, IHandle<TakeOffSetPasted>
    {
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public UpdateTakeOffAttributeCache(IUnitOfWork unitOfWork, ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public void Handle(TakeOffSetPasted fact)
        {
            // This is the same loop as the created and re-inserted handlers: one add-or-update per
            // item in TakeOffAttributeList. Two attributes give two calls.
            fact.TakeOffSet.TakeOffAttributeList.Items.ForEach(toa => _takeOffAttributeCacheManager.AddOrUpdateAttributeInCache(fact.ProjectId, toa.Id, toa.Name));
        }
    }
}
