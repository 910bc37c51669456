/*
 * Collects global define paste requests. HasConflicts is true as soon as one request is queued, so
 * it means something is to be pasted, not that clashes remain.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// The global define paste requests built while resolving clashes.
    /// </summary>
    public class GlobalDefineConflictResults : IHaveConflictStatus
    {
        public GlobalDefineConflictResults()
        {
            Globals = new List<GlobalDefinePasteRequestDto>();
        }

        public List<GlobalDefinePasteRequestDto> Globals { get; private set; }

        public virtual bool HasConflicts => Globals.Any();
    }
}
