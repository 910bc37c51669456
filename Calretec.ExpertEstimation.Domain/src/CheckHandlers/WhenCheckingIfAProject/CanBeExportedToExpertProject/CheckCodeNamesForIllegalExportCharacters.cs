/*
 * Blocks export to the expert project when any code name in the selected code set contains a
 * question mark or an asterisk. Check does nothing when the check has no CodeSetId, or when the
 * project's code sets give no set for that id. Otherwise it collects the distinct names, skips
 * null or empty ones and tests each against the listed characters. One message is added, built
 * from a resource format string that is filled with the listed characters joined by
 * JoinGrammatically.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToExpertProject
{
    /// <summary>
    /// Ensures that the given codeset doesn't contain illegal export characters.
    /// </summary>
    public class CheckCodeNamesForIllegalExportCharacters :
        CheckHandlerBase,
        ICarryOutChecks<CanExportToExpertProjectCheck>
    {
        /// <summary>
        /// These are matched as substrings with string.Contains, which compares ordinally. Adding
        /// an entry here changes both the test and the message text.
        /// </summary>
        private static readonly string[] _illegalExportCharacters = new[]
        {
            "?",
            "*"
        };

        private readonly ICodeSetRepository _codeSetRepository;

        /// <summary>
        /// Ctor.
        /// </summary>
        public CheckCodeNamesForIllegalExportCharacters(ICodeSetRepository codeSetRepository)
        {
            _codeSetRepository = codeSetRepository;
        }

        /// <summary>
        /// Ensures that the given codeset doesn't contain illegal export characters.
        /// </summary>
        public void Check(CanExportToExpertProjectCheck check)
        {
            if (!check.CodeSetId.HasValue)
            {
                return;
            }

            var targetCodeSet = _codeSetRepository.GetForRead(check.ProjectId)
                .GetCodeSet(check.CodeSetId.Value);

            // A missing set ends the check with no message, unlike the sibling handlers that use
            // Single and throw.
            if (targetCodeSet == null)
            {
                return;
            }

            if (targetCodeSet.Items
                .Select(c => c.Name)
                .ToHashSet()
                .Where(c => !string.IsNullOrEmpty(c) && _illegalExportCharacters.Any(c.Contains))
                .ToList()
                .Any())
            {
                check.Messages.Add(
                    string.Format(
                        Resources.CodeSetExportToExpertProjectIllegalCharactersFormattedString,
                        _illegalExportCharacters.JoinGrammatically(", ", " or ")));
            }
        }
    }
}
