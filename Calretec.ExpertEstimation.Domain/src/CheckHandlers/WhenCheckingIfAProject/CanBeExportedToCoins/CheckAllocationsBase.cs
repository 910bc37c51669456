/*
 * Checks that need the codes of one code set that carry allocations derive from this base. Each
 * subclass implements Check and calls TryGetAllocatedCodes. That method loads the project's code
 * sets from the repository, picks the one with the matching Id, and keeps only its codes that have
 * allocations. Misallocation codes are dropped unless the caller asks for them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public abstract class CheckAllocationsBase : CheckHandlerBase, ICarryOutChecks<CanExportToCoinsCheck>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        protected CheckAllocationsBase(ICodeSetRepository codeSetRepository)
        {
            _codeSetRepository = codeSetRepository;
        }

        public abstract void Check(CanExportToCoinsCheck check);

        protected bool TryGetAllocatedCodes(Guid projectId, Guid codeSetId, out ISet<ICode> allocatedCodes)
        {
            // By default misallocation codes are left out of the result.
            return TryGetAllocatedCodes(projectId, codeSetId, includeMisallocation: false, out allocatedCodes);
        }

        protected bool TryGetAllocatedCodes(Guid projectId, Guid codeSetId, bool includeMisallocation, out ISet<ICode> allocatedCodes)
        {
            // The out set stays null when the code set is not found. When the set is found but
            // nothing qualifies, the out set is empty instead, and false is returned in both
            // cases.
            allocatedCodes = null;

            if (!TryGetCodeSet(projectId, codeSetId, out var codeSet))
            {
                return false;
            }

            // A code that has allocations and is a misallocation code is kept only when
            // includeMisallocation is true. A code without allocations is never kept.
            allocatedCodes = codeSet.Items.Where(code => code.HasAnyAllocations && (!code.IsMisallocationCode || includeMisallocation)).ToHashSet();

            return allocatedCodes.Any();
        }

        private bool TryGetCodeSet(Guid projectId, Guid codeSetId, out ICodeSet codeSet)
        {
            var codeSets = _codeSetRepository.GetForRead(projectId, true).Items;

            // SingleOrDefault gives null when no code set has this Id. It throws if two share it.
            codeSet = codeSets.SingleOrDefault(a => a.Id == codeSetId);

            return codeSet != null;
        }
    }
}
