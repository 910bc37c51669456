/*
 * Adds an error when a code set is selected but none of its codes, apart from misallocation codes,
 * carry allocations.
 */
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckCodeAllocationsExist : CheckAllocationsBase
    {
        public CheckCodeAllocationsExist(ICodeSetRepository codeSetRepository)
            : base(codeSetRepository)
        {
        }

        public override void Check(CanExportToCoinsCheck check)
        {
            var projectId = check.ProjectId;
            var codeSetId = check.ValidationDto.CodeSetId;

            // With no code set selected there is nothing to test, so the check passes. Only the
            // true or false result matters here, which is why the code set itself is discarded.
            if (codeSetId is null || TryGetAllocatedCodes(projectId, codeSetId.Value, out _))
            {
                return;
            }

            check.Errors.Add("Code Allocations do not exist for the selected Code Set.");
        }
    }
}
