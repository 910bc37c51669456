/*
 * Blocks export unless the project has results marked as calculated and no queued code allocation
 * calculation. Both repositories are read up front. An uncalculated project gets only the first
 * error, because the return skips the pending-calculation test.
 */
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckProjectIsCalculated : CheckHandlerBase, ICarryOutChecks<CanExportToCoinsCheck>
    {
        #region Fields

        private readonly IProjectCalculationsRepository _projectCalculationsRepository;
        private readonly IProjectResultRepository _projectResultRepository;

        #endregion

        #region Constructors

        public CheckProjectIsCalculated
        (
            IProjectResultRepository projectResultRepository,
            IProjectCalculationsRepository projectCalculationsRepository
        )
        {
            _projectCalculationsRepository = projectCalculationsRepository;
            _projectResultRepository = projectResultRepository;
        }

        #endregion

        #region Methods

        public void Check(CanExportToCoinsCheck check)
        {
            var projectResult = _projectResultRepository.GetForRead(check.ProjectId);
            var projectCalculations = _projectCalculationsRepository.GetForRead(check.ProjectId, false);

            // A missing result counts the same as one whose IsCalculated is false.
            if (projectResult is null or {IsCalculated: false})
            {
                check.Errors.Add("Project must be calculated");
                return;
            }

            // When no calculations record exists, the ?? true makes this report pending code
            // allocation as well. Only a record whose CalculationContexts lacks the CodeAllocation
            // key passes.
            if (projectCalculations?.CalculationContexts.ContainsKey(ScheduledCalculationType.CodeAllocation) ?? true)
                check.Errors.Add("Project has pending delayed code allocation calculations");
        }

        #endregion
    }
}
