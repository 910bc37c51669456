/*
 * Blocks export of a project's selected code set to the expert project when any code's dotted path
 * string is longer than 255 characters. Check adds nothing when the check has no CodeSetId.
 * Otherwise it loads the project's code sets for reading, picks the one with that id and indexes
 * its codes by id, so each code's path can be built from that lookup. One message is added no
 * matter how many codes exceed the limit.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    /// <summary>
    /// Ensures that codes don't have too long names.
    /// </summary>
    public class CheckCodeLevelsAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        /// <summary>
        /// The maximum length during export to expert project.
        /// </summary>
        private const int MaxLength = 255;

        private readonly ICodeSetRepository _codeSetRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckCodeLevelsAreNotTooLong(ICodeSetRepository codeSetRepository)
        {
            _codeSetRepository = codeSetRepository;
        }

        /// <summary>
        /// Ensures that codes don't have too long names.
        /// </summary>
        public void Check(CanExportToExpertProjectCheck check)
        {
            if (!check.CodeSetId.HasValue)
            {
                return;
            }

            // Single throws if the project has no code set with that id, or has more than one.
            var codeSet = _codeSetRepository.GetForRead(check.ProjectId)
                .Items.Single(cs => cs.Id == check.CodeSetId.Value);

            // ToDictionary throws if two codes in the set share an id.
            var codesById = codeSet.Items.ToDictionary(c => c.Id);

            // Each path comes from GetCodeNameWithPath, using '.' as the separator. A path of
            // exactly 255 characters passes, and one of 256 adds the message.
            if (codesById.Values
                .Select(code => new {code, path = code.GetCodeNameWithPath(codesById, '.')})
                .Where(a => a.path.Length > MaxLength)
                .Select(a => a.path)
                .Any())
            {
                check.Messages.Add($"Flattened codes must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
