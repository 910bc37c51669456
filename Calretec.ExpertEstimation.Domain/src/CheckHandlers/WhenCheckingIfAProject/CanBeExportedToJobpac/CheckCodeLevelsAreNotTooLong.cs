/*
 * Flags a Jobpac export check when any allocated code in the chosen code set has a trimmed,
 * dot-joined path longer than eight characters. Nothing is checked when no code set is chosen.
 * Only one message is added, however many codes are too long.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    public class CheckCodeLevelsAreNotTooLong
        : CheckHandlerBase
        , ICarryOutChecks<CanExportToJobpacCheck>
    {
        private const int MaxLength = 8;
        private readonly ICodeSetRepository _codeSetRepository;

        public CheckCodeLevelsAreNotTooLong(
            ICodeSetRepository codeSetRepository
        )
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Check(CanExportToJobpacCheck check)
        {
            if (!check.ValidationDto.CodeSetId.HasValue)
            {
                return;
            }

            // Single throws unless exactly one code set in the project has the chosen id.
            var codeSet = _codeSetRepository.GetForRead(check.ProjectId).Items.Single(cs => cs.Id == check.ValidationDto.CodeSetId.Value);
            // The path builder gets every code in the set, so unallocated codes can still appear
            // as segments of an allocated code's path.
            var codesById = codeSet.Items.ToDictionary(c => c.Id);

            if (codeSet.Items
                .Where(code => code.HasAnyAllocations)
                .ToDictionary(c => c.Id)
                .Values
                .Select(code => new { code, path = code.GetCodeNameWithPath(codesById, '.').Trim() })
                .Where(a => a.path.Length > MaxLength)
                .Select(a => a.path)
                .Any())
            {
                check.Messages.Add($"Flattened codes must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
