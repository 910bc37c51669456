/*
 * Blocks export to the expert project when a code that is the parent of another code in the same
 * code set has allocations of its own. With no CodeSetId the check adds nothing. Otherwise the
 * selected code set is taken from the project's code sets and scanned for such codes, and one
 * message is added if any exist.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    /// <summary>
    /// Ensures that code levels don't have allocations.
    /// </summary>
    public class CheckCodeLevelsDoNotHaveAllocations : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckCodeLevelsDoNotHaveAllocations(ICodeSetRepository codeSetRepository)
        {
            _codeSetRepository = codeSetRepository;
        }

        /// <summary>
        /// Ensures that code levels don't have allocations.
        /// </summary>
        public void Check(CanExportToExpertProjectCheck check)
        {
            if (!check.CodeSetId.HasValue)
            {
                return;
            }

            var codeSets = _codeSetRepository.GetForRead(check.ProjectId);
            var codeSet = codeSets.Items.Single(cs => cs.Id == check.CodeSetId.Value);

            // A code counts as a level when some item names it as its ParentId, so leaf codes may
            // hold allocations. For each code, all items are scanned again, so the cost grows with
            // the square of the code count.
            if (codeSet.Items.Where(code => codeSet.Items.Any(child => child.ParentId == code.Id) && code.HasAnyAllocations).Any())
            {
                check.Messages.Add("Code levels must not have allocations.");
            }
        }
    }
}
