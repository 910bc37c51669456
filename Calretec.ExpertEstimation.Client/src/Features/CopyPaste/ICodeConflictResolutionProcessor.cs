using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Codes;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    /// <summary>
    /// Settles the clashes of codes about to be pasted into a code set with the codes it holds.
    /// </summary>
    public interface ICodeConflictResolutionProcessor
    {
        /// <summary>
        /// May rename or drop codes in the list; false when the paste is cancelled or nothing is
        /// left to paste.
        /// </summary>
        bool ResolveAnyConflicts(List<CodeDto> codes, Guid codeSetId, Guid parentCodeId);
    }
}
