/*
 * When take-off sets are removed, drops every attribute of every removed set from the attribute
 * cache by id.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Facts.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenATakeOffSet.GetsRemoved
{
    public class UpdateTakeOffAttributeCache : EventHandlerBase, IHandle<TakeOffSetsRemoved>
    {
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public UpdateTakeOffAttributeCache(IUnitOfWork unitOfWork, ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public void Handle(TakeOffSetsRemoved fact)
        {
            // SelectMany flattens the attribute lists of all removed sets into one sequence. Sets
            // with three and two attributes give five removals, each by id alone, with no project
            // id.
            fact.TakeOffSets.SelectMany(tos => tos.TakeOffAttributeList.Items)
                .ForEach(to => _takeOffAttributeCacheManager.RemoveAttributeFromCache(to.Id));
        }
    }
}
