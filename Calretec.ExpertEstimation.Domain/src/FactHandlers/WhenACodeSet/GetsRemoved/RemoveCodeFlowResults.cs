/*
 * Removes the stored code flow results that belong to code sets being deleted from a project. The
 * handler loads the project's results aggregate for writing through the unit of work. It then
 * replaces the aggregate's items with a filtered copy that leaves out every removed code set.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACodeSet.GetsRemoved
{
    public class RemoveCodeFlowResults : EventHandlerBase, IHandle<CodeSetsRemoved>
    {
        private readonly ICodeFlowResultsRepository _codeFlowResultsRepository;

        public RemoveCodeFlowResults(IUnitOfWork unitOfWork, ICodeFlowResultsRepository codeFlowResultsRepository) : base(unitOfWork)
        {
            _codeFlowResultsRepository = codeFlowResultsRepository;
        }

        public void Handle(CodeSetsRemoved fact)
        {
            // An empty removal returns before the repository is touched, so no aggregate is loaded
            // for writing.
            if (!fact.CodeSets.Any())
            {
                return;
            }

            // This relies on results items being keyed by the same id as their code set.
            Guid[] idsToRemove = fact.CodeSets.Select(j => j.Id).ToArray();
            CodeFlowResults f = _codeFlowResultsRepository.GetForWrite(fact.ProjectId, UnitOfWork);
            // This keeps only the items whose Id is not among the removed ids and swaps in the
            // result as a new dictionary. For example, items for sets A, B and C with A removed
            // leave B and C.
            f.SetCodeFlowResults(f.ItemsById.Values
                                        .Where(i => !idsToRemove.Contains(i.Id))
                                        .ToDictionaryWithCapacity(i => i.Id, i => i));
        }
    }
}
