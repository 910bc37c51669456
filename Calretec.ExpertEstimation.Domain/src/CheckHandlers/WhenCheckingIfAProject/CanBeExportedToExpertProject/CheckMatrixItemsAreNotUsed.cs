/*
 * Asks the domain checks, one matrix at a time, whether any of the project's matrix items are
 * referenced. At the first matrix with a referenced item, a single message is added and the loop
 * stops.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    public class CheckMatrixItemsAreNotUsed : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private readonly IMatricesRepository _matricesRepository;

        public CheckMatrixItemsAreNotUsed(IMatricesRepository matricesRepository)
        {
            this._matricesRepository = matricesRepository;
        }

        public void Check(CanExportToExpertProjectCheck check)
        {
            foreach (var matrix in _matricesRepository.GetForRead(check.ProjectId).ItemsById.Values)
            {
                var query = new AreBeingReferencedCheck(check.ProjectId, matrix.Name, matrix.MatrixItemList.Items.ToArray());

                // This call fills query.MatrixItemsBeingReferenced, so it must run before that
                // list is read.
                DomainChecks.Check(query);

                if (query.MatrixItemsBeingReferenced.Any())
                {
                    check.Messages.Add("The project cannot use matrix items.");
                    // Stopping here means the message is added at most once, however many matrices
                    // have referenced items.
                    break;
                }
            }
        }
    }
}
