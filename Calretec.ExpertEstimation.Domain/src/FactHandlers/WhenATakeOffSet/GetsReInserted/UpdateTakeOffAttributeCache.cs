/*
 * When a take-off set is re-inserted, writes each of its attributes' id and name back into the
 * attribute cache under the fact's project id.
 */
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsReInserted
{
    public class UpdateTakeOffAttributeCache : EventHandlerBase, IHandle<TakeOffSetReInserted>
    {
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public UpdateTakeOffAttributeCache(IUnitOfWork unitOfWork, ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public void Handle(TakeOffSetReInserted fact)
        {
            // Makes one add-or-update per attribute in TakeOffAttributeList, so every attribute of
            // the re-inserted set is written under its current name.
            fact.TakeOffSet.TakeOffAttributeList.Items.ForEach(toa => _takeOffAttributeCacheManager.AddOrUpdateAttributeInCache(fact.ProjectId, toa.Id, toa.Name));
        }
    }
}
