/*
 * Declares the contract that turns pasted carbon profiles, both conflict-free and conflicted, into
 * profile paste request DTOs.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonProfiles
{
    public interface ICarbonProfilePasteDataProcessor
    {
        /// <summary>
        /// Conflicted profiles map to a nullable decision, so an entry may carry none.
        /// assignNewIdsToProfiles is the one input the carbon factor processor does not take.
        /// </summary>
        IReadOnlyCollection<CarbonProfilePasteRequestDto> Process(
            IDictionary<string, CarbonProfileClipboardModel> nonConflictingCarbonProfiles,
            IDictionary<CarbonProfileResolutionDto, CarbonProfileResolutionDecision?> conflictedCarbonProfiles,
            CarbonProfileResolutionDecision defaultCarbonProfileDecision,
            IEnumerable<IHaveAName> existingNames,
            bool assignNewIdsToProfiles);
    }
}
