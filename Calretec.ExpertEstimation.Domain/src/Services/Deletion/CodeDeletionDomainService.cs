/*
 * Removes chosen codes from one code set of a project, along with every code below them in the
 * parent hierarchy. The project's code sets are loaded for writing through the shared unit of
 * work. RemoveCodes looks up the code set, widens the requested ids with FindCodesToBeRemoved and
 * FindChildItems, and deletes the codes through DeleteCodes. It then builds reinsert models and
 * raises a CodesRemoved fact. A missing code set or an empty selection returns one rejection
 * reason and deletes nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class CodeDeletionDomainService : DomainServiceThatWritesAggregates, ICodeDeletionDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICodeReInsertDomainService _codeReInsertDomainService;

        public CodeDeletionDomainService(
            ICodeSetRepository codeSetRepository,
            ICodeReInsertDomainService codeReInsertDomainService,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _codeReInsertDomainService = codeReInsertDomainService;
        }

        /// <summary>
        /// The response carries the unit of work's undoable operation id and one reinsert model per
        /// deleted code, in deletion order.
        /// </summary>
        public RemoveCodesResponse RemoveCodes(Guid projectId, Guid codeSetId, List<Guid> codeIds)
        {
            var codeSet = _codeSetRepository.GetForWrite(projectId, UnitOfWork).GetCodeSet(codeSetId);

            if (codeSet == null)
            {
                return new RemoveCodesResponse { ReasonsWhyDeleteWasRejected = new List<string> { $"Code Set with Id {codeSetId} does not exist." } };
            }

            var codesToBeRemoved = FindCodesToBeRemoved(codeIds, codeSet);

            if (!codesToBeRemoved.Any())
            {
                return new RemoveCodesResponse { ReasonsWhyDeleteWasRejected = new List<string> { "No valid codes could be removed." } };
            }

            var removedCodes = DeleteCodes(codesToBeRemoved, codeSet);

            var response = new RemoveCodesResponse
            {
                UndoableOperationId = UnitOfWork.UndoableOperation.Id,
                ReInsertModels = removedCodes.Select(i => _codeReInsertDomainService.ToReInsertModel(i, codeSetId)).ToList()
            };

            DomainFacts.Raise(new CodesRemoved(projectId, removedCodes, codeSet));

            return response;
        }

        private List<ICode> FindCodesToBeRemoved(IEnumerable<Guid> ids, ICodeSet codeSet)
        {
            // Ids that are not in the code set are silently ignored, and only the directly
            // requested codes are tested against IsMisallocationCode; descendants added below are
            // not filtered.
            var codesToRemove = codeSet.Items.Where(i => ids.Contains(i.Id) && !i.IsMisallocationCode).ToList();

            // Iterates a snapshot because FindChildItems appends to codesToRemove, and changing a
            // List while enumerating it throws.
            foreach (var code in codesToRemove.ToArray())
            {
                FindChildItems(codeSet, code.Id, codesToRemove);
            }

            // Duplicates arise when a requested code is also a descendant of another requested
            // one: requesting parent A and its child B gives [A, B, B], which becomes [A, B].
            return codesToRemove.Distinct().ToList();
        }

        private void FindChildItems(ICodeSet codeSet, Guid parentId, List<ICode> codesToRemove)
        {
            // Recurses before adding, so the deepest codes of each branch are appended ahead of
            // their parents: for A > B > C, the walk from A appends C, then B.
            foreach (var child in codeSet.Items.Where(i => i.ParentId == parentId).ToArray())
            {
                FindChildItems(codeSet, child.Id, codesToRemove);
                codesToRemove.Add(child);
            }
        }

        private ICode[] DeleteCodes(List<ICode> codesToBeRemoved, ICodeSet codeSet)
        {
            var removedCodes = new List<ICode>();

            foreach (var code in codesToBeRemoved.ToArray())
            {
                codeSet.DeleteCode(code.Id);
                removedCodes.Add(code);
            }

            return removedCodes.ToArray();
        }
    }
}
