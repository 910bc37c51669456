/*
 * Captures a code set and its codes as a reinsert model, and restores code sets from a request.
 * FromReInsertModel first recreates every requested set on the collection loaded for write and
 * raises CodeSetsInserted, then reinserts each set's codes through the code reinsert service.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.CodeSet;

namespace Calretec.ExpertEstimation.Domain.Services.ReInsert
{
    public class CodeSetReInsertDomainService : DomainServiceThatWritesAggregates, ICodeSetReInsertDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICodeReInsertDomainService _codeReInsertDomainService;

        public CodeSetReInsertDomainService(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository, ICodeReInsertDomainService codeReInsertDomainService) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository; _codeReInsertDomainService = codeReInsertDomainService;
        }

        /// <summary>
        /// The items are snapshotted by the code reinsert service, each stamped with this code
        /// set's id.
        /// </summary>
        public CodeSetReInsertModel ToReInsertModel(Guid projectId, ICodeSet codeSet)
        {
            return new CodeSetReInsertModel
            {
                Id = codeSet.Id,
                Name = codeSet.Name,
                Description = codeSet.Description,
                Reference = codeSet.Reference,
                ValuesCalculatedBasedOnSpreadResults =
                    codeSet.ValuesCalculatedBasedOnSpreadResults,
                InheritAllocationsMode = codeSet.InheritAllocationsMode,
                Items = _codeReInsertDomainService.ToReInsertModels(codeSet.Items, codeSet.Id).ToList()
            };
        }

        public ReInsertCodeSetsResponse FromReInsertModel(Guid projectId, ReinsertCodeSetsRequest request)
        {
            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
            // The last argument is true when the set has no items or no root code named
            // "Misallocation"; for example, a set whose items include "Misallocation" with
            // ParentId Guid.Empty passes false. ToArray creates every set before the fact is
            // raised and before any codes are reinserted, which matters because ReInsertCodeItems
            // looks each set up by id.
            var reInserted = request.CodeSetsToReinsert.Select(m =>
                    codeSets.ReInsertCodeSet(projectId, m.Id, m.Name, m.Description, m.Reference,
                        m.ValuesCalculatedBasedOnSpreadResults, m.InheritAllocationsMode,
                        m.Items.IsNullOrEmpty() || !m.Items.Any(c => c.Name == "Misallocation" && c.ParentId == Guid.Empty)))
                .ToArray();

            DomainFacts.Raise(new CodeSetsInserted(projectId, reInserted));

            // Sets with null Items are skipped. An empty list still reaches ReInsertCodeItems,
            // whose error response is ignored here, as every response is, and no undo is
            // requested.
            request.CodeSetsToReinsert.ForEach(model =>
            {
                if (model.Items != null)
                    _codeReInsertDomainService.ReInsertCodeItems(projectId, model.Id, model.Items.ToList(),
                        undoableOperationId: null);
            });

            // Only the code set ids are returned; the reinserted code ids are not collected.
            return new ReInsertCodeSetsResponse { ReInsertedCodeSetIds = reInserted.Select(cs => cs.Id).ToList() };
        }
    }
}
