/*
 * Drops the stored calculation results of the deleted matrices. It loads the project's results for
 * writing within the unit of work and removes the entries for the deleted matrix ids.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Matrices;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAMatrix.GetsDeleted
{
    public class DeleteTheMatrixCalculationResults : EventHandlerBase, IHandle<MatrixesDeleted>
    {
        readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;

        public DeleteTheMatrixCalculationResults(IUnitOfWork unitOfWork, IMatricesCalculationResultsRepository matricesCalculationResultsRepository) : base(unitOfWork)
        {
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
        }

        public void Handle(MatrixesDeleted fact)
        {
            var results = _matricesCalculationResultsRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            // Ids are collected into an array so only ids, not whole matrices, are passed on.
            results.DeleteMatrixResults(fact.ProjectId, fact.Matrixes.Select(m => m.Id).ToArray());
        }
    }
}
