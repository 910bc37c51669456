/*
 * Reports an error when the name of any allocated code in the selected code set is longer than 8
 * characters. The length test and the error text come from CheckMaxLength. Nothing is reported
 * when no code set is selected or when it has no allocated codes.
 */
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckCodeNamesAreValid : CheckAllocationsBase
    {
        private const string Field = "Code Names";
        private const int MaxLength = 8;

        public CheckCodeNamesAreValid(ICodeSetRepository codeSetRepository)
            : base(codeSetRepository)
        {
        }

        public override void Check(CanExportToCoinsCheck check)
        {
            // Because of the short-circuit, IsValid runs only when candidates exist. The error is
            // therefore read only after IsValid has run and returned false.
            if (!TryGetCandidates(check, out var candidates) || CheckMaxLength<ICode>.IsValid(Field, MaxLength, candidates, code => code.Name, code => code.Name, out var error))
            {
                return;
            }

            check.Errors.Add(error);
        }

        private bool TryGetCandidates(CanExportToCoinsCheck check, out ISet<ICode> candidates)
        {
            candidates = null;

            var projectId = check.ProjectId;
            var codeSetId = check.ValidationDto.CodeSetId;

            if (codeSetId is null || !TryGetAllocatedCodes(projectId, codeSetId.Value, out var allocatedCodes))
            {
                return false;
            }

            // The candidates are copied into a new set. Any() is always true at this point,
            // because TryGetAllocatedCodes returned true only for a non-empty set.
            candidates = new HashSet<ICode>(allocatedCodes);

            return candidates.Any();
        }
    }
}
