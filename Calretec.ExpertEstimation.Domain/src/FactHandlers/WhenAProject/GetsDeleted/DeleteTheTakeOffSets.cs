using System.Linq;
using Calretec.ExpertEstimation.Domain.CacheManagers;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    /// <summary>
    /// Represents the fact handler which deletes the take off sets.
    /// </summary>
    public class DeleteTheTakeOffSets : EventHandlerBase,
        IHandle<ProjectDeleted>
    {
        #region Fields

        /// <summary>
        /// Represents the take off set repository.
        /// </summary>
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        /// <summary>
        /// Represents the take off attribute cache manager.
        /// </summary>
        private readonly ITakeOffAttributeCacheManager _takeOffAttributeCacheManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of DeleteTheTakeOffSets with the specified parameters.
        /// </summary>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        /// <param name="takeOffSetRepository">Represents the <see cref="ITakeOffSetRepository"/>.</param>
        /// <param name="takeOffAttributeCacheManager">Represents the <see cref="ITakeOffAttributeCacheManager"/>.</param>
        public DeleteTheTakeOffSets(IUnitOfWork unitOfWork, ITakeOffSetRepository takeOffSetRepository,
            ITakeOffAttributeCacheManager takeOffAttributeCacheManager)
            : base(unitOfWork)
        {
            // Both dependencies are needed: the repository to find and delete the sets, the cache
            // manager to drop the cached attributes of those sets.
            _takeOffSetRepository = takeOffSetRepository;
            _takeOffAttributeCacheManager = takeOffAttributeCacheManager;
        }

        #endregion

        #region IHandle<ProjectDeleted> Members

        /// <summary>
        /// Handles the specified fact.
        /// </summary>
        /// <param name="fact">Represents the project deleted fact.</param>
        public void Handle(ProjectDeleted fact)
        {
            // Remove the attributes from the cache.
            _takeOffSetRepository.GetForRead(fact.ProjectId, true)
                .Items.SelectMany(tos => tos.TakeOffAttributeList.Items)
                .ForEach(toa => _takeOffAttributeCacheManager.RemoveAttributeFromCache(toa.Id));

            // Remove the take off set from the repository.
            _takeOffSetRepository.Delete(fact.ProjectId, UnitOfWork);
        }

        #endregion
    }
}
