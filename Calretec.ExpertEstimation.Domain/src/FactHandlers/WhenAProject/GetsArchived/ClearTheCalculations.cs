using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsArchived
{
    /// <summary>
    /// Represents the fact handler which clears the calculations.
    /// </summary>
    public class ClearTheCalculations : ClearWhenProjectGetsArchivedHandlerBase
    {
        #region Fields

        /// <summary>
        /// Represents the project calculations repository.
        /// </summary>
        private readonly IProjectCalculationsRepository _projectCalculationsRepository;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiate a new instance of ClearTheCalculations with the specified parameters.
        /// </summary>
        /// <param name="projectCalculationsRepository">Represents the <see cref="IProjectCalculationsRepository"/>.</param>
        /// <param name="unitOfWork">Represents the unit of work.</param>
        public ClearTheCalculations(IProjectCalculationsRepository projectCalculationsRepository, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _projectCalculationsRepository = projectCalculationsRepository;
        }

        #endregion

        #region Overrides of ProjectStateHandlerBase

        /// <summary>
        /// Clears the project's calculations on archive by loading them for write and emptying
        /// their contexts.
        /// </summary>
        public override void Handle(Guid id)
        {
            // The aggregate is fetched for write so the cleared contexts are saved with the unit
            // of work; the aggregate itself is kept rather than replaced.
            var projectCalculations = _projectCalculationsRepository.GetForWrite(id, UnitOfWork);
            projectCalculations.CalculationContexts.Clear();
        }

        #endregion
    }
}
