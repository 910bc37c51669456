/*
 * For each matrix in the project, runs a nested check on whether any of its matrix items are
 * referenced. A single message is added at the first matrix that has referenced items. Matrices
 * whose items are not referenced add nothing.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    public class CheckMatrixItemsAreNotUsed : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
    {
		private readonly IMatricesRepository _matricesRepository;
        
		public CheckMatrixItemsAreNotUsed(IMatricesRepository matricesRepository)
		{
			_matricesRepository = matricesRepository;
		}

		public void Check(CanExportToJobpacCheck check)
		{
			var matrices = _matricesRepository.GetForRead(check.ProjectId);

			foreach (var matrix in matrices.ItemsById.Values)
			{
				// The matrix name and an array of its items are passed to the nested check, which
				// fills MatrixItemsBeingReferenced.
				var matrixItemsCheck = new AreBeingReferencedCheck(check.ProjectId, matrix.Name, matrix.MatrixItemList.Items.ToArray());
				DomainChecks.Check(matrixItemsCheck);
				var itemsBeingReferenced = matrixItemsCheck.MatrixItemsBeingReferenced.Any();
				var hasMatrixItems = itemsBeingReferenced;
				if (hasMatrixItems)
				{
					check.Messages.Add("The project cannot use matrix items.");
					// Returning here keeps the same message from being added again for later
					// matrices.
					return;
				}
			}
		}
	}
}
