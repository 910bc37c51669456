/*
 * Builds the global define decisions for a paste. Each pasted define is copied into a
 * ReferencedDefineClipboardModel scoped as a global define, and the inherited DefineConflicts
 * splits these into clashing and other defines against the project's. The clashing defines go in
 * undecided, and the others go in only when their name is new to the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.ConflictResolutionDecisionsMapper;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.GlobalDefine
{
    /// <summary>
    /// Finds the pasted global defines whose name the project already uses with another value (a
    /// conflict, undecided until the user or the default decision settles it) and those the project
    /// lacks (pasted as they are). A pasted define equal to the project's is left out.
    /// </summary>
    public class GlobalDefineConflictExtractor : GlobalDefinesExtractorBase, IAllGlobalDefineConflictExtractor
    {
        private readonly IConflictResolutionDefaultDecisionsResolutionService _conflictResolutionDefaultDecisionsResolutionService;

        public GlobalDefineConflictExtractor(IConflictResolutionDefaultDecisionsResolutionService conflictResolutionDefaultDecisionsResolutionService)
        {
            _conflictResolutionDefaultDecisionsResolutionService = conflictResolutionDefaultDecisionsResolutionService;
        }

        public GlobalDefineConflictResolutionDecisions GetAllConflicts(
            GlobalDefineListClipboardModel clipboardModel,
            IEnumerable<IGlobalDefineDataModel> currentProjectDefines)
        {
            var result = new GlobalDefineConflictResolutionDecisions(_conflictResolutionDefaultDecisionsResolutionService.GetDefaultDecisions());

            // Null inputs count as empty. The current defines are materialised once because they
            // are used both for the comparison and for the name set.
            var existingDefines = (currentProjectDefines ?? Enumerable.Empty<IGlobalDefineDataModel>()).ToArray();
            // Case is ignored: with a project define "Rate", a pasted "RATE" that DefineConflicts
            // does not flag is still left out below.
            var existingNames = new HashSet<string>(existingDefines.Select(i => i.Name), StringComparer.OrdinalIgnoreCase);

            var pastedDefines = (clipboardModel?.GlobalDefines ?? new List<GlobalDefineClipboardModel>())
                .Select(define => new ReferencedDefineClipboardModel
                {
                    Scope = DefinedValueType.GlobalDefine,
                    Name = define.Name,
                    Description = define.Description,
                    Reference = define.Reference,
                    Value = define.Value,
                    Category = define.Category
                })
                .ToArray();

            // A null value marks the clash as undecided; GlobalDefinePasteData reads null as
            // DefaultGlobalDecision.
            DefineConflicts(pastedDefines, existingDefines, out var nonConflictingDefines)
                .ForEach(define => result.ConflictedGlobals[define] = null);

            // Keyed by name, so of two pasted defines with the same name only the one assigned
            // last is kept.
            nonConflictingDefines
                .Where(define => !existingNames.Contains(define.Name))
                .ForEach(define => result.NonConflictingGlobals[define.Name] = define);

            return result;
        }
    }
}
