using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.Common
{
    /// <summary>
    /// Compares pasted global defines with the project's.
    /// </summary>
    public abstract class GlobalDefinesExtractorBase
    {
        /// <summary>
        /// A pasted define clashes when the project holds a define of the same name (ignoring case)
        /// with another value. Every other pasted define, including one equal to the project's,
        /// comes back in nonConflicting.
        /// </summary>
        protected static IEnumerable<GlobalDefineResolutionDto> DefineConflicts(
            IEnumerable<ReferencedDefineClipboardModel> globals,
            IEnumerable<IGlobalDefineDataModel> existingDefines,
            out ReferencedDefineClipboardModel[] nonConflicting)
        {
            var existingByName = new Dictionary<string, IGlobalDefineDataModel>(StringComparer.OrdinalIgnoreCase);
            foreach (var existing in existingDefines)
            {
                existingByName[existing.Name] = existing;
            }

            var conflicts = new List<GlobalDefineResolutionDto>();
            var free = new List<ReferencedDefineClipboardModel>();
            foreach (var define in globals)
            {
                if (existingByName.TryGetValue(define.Name, out var existing) && existing.Value != define.Value)
                {
                    conflicts.Add(new GlobalDefineResolutionDto
                    {
                        Reference = define,
                        ResolvedName = existing.Name,
                        ExistingGlobalDefineValue = existing.Value
                    });
                }
                else
                {
                    free.Add(define);
                }
            }

            nonConflicting = free.ToArray();
            return conflicts;
        }
    }
}
