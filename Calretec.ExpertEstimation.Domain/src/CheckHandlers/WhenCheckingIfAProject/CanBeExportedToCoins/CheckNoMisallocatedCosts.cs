/*
 * Blocks export when the project's stored messages include any code set misallocated cost message.
 * Check reads the messages for the project, tests them by type only, and adds one fixed error
 * however many such messages exist.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckNoMisallocatedCosts : CheckHandlerBase, ICarryOutChecks<CanExportToCoinsCheck>
    {
        #region Fields

        private readonly IProjectMessagesRepository _projectMessagesRepository;

        #endregion

        #region Constructors

        public CheckNoMisallocatedCosts(IProjectMessagesRepository projectMessagesRepository)
            => _projectMessagesRepository = projectMessagesRepository;

        #endregion

        #region Methods

        public void Check(CanExportToCoinsCheck check)
        {
            // Matching is by runtime type, so instances of any type derived from the message type
            // also count as misallocated costs.
            bool hasMisallocatedCosts = _projectMessagesRepository.GetForRead(check.ProjectId).Messages
                .Any(projectMessage => projectMessage is CodeSetMisallocatedCostProjectMessage);

            if (hasMisallocatedCosts)
                check.Errors.Add("Cannot export with misallocated costs");
        }

        #endregion
    }
}
