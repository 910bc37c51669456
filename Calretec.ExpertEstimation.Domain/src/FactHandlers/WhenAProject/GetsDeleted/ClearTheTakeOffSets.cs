/*
 * Overrides the archive-clearing base's Handle(Guid) to clear a project's take-off sets. Every
 * cached take-off attribute belonging to those sets is evicted first. A newly constructed
 * TakeOffSets for the same id is then handed to the unit of work's Update.
 */
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class ClearTheTakeOffSets : ClearWhenProjectGetsArchivedHandlerBase
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        public ClearTheTakeOffSets(IUnitOfWork unitOfWork, ITakeOffSetRepository takeOffSetRepository, ITakeOffAttributeCacheManager takeOffAttributeCacheManager) : base(unitOfWork)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        public override void Handle(Guid id)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(id, true);
            // When the repository returns no take-off sets for the id, cache eviction is skipped,
            // but the update below still runs.
            if (takeOffSets != null)
            {
                // Flattens the attributes of every take-off set into one sequence and removes each
                // from the attribute cache by its own id.
                takeOffSets.Items.SelectMany(tos => tos.TakeOffAttributeList.Items).ForEach(toa => { _takeOffAttributeCacheManager.RemoveAttributeFromCache(toa.Id); });
            }
            // This runs whether or not sets were found, so the unit of work always receives a
            // fresh aggregate keyed by the project id.
            UnitOfWork.Update(new TakeOffSets(id));
        }
    }
}
