/*
 * Declares the contract that turns pasted carbon factors into paste request DTOs. It takes both
 * the conflict-free entries, keyed by string, and the conflicted ones.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste.CarbonFactors
{
    public interface ICarbonFactorPasteDataProcessor
    {
        /// <summary>
        /// Each conflicted entry maps to a nullable decision, so an entry may carry none. A
        /// separate default decision and the existing names are passed alongside.
        /// </summary>
        IReadOnlyCollection<CarbonFactorPasteRequestDto> Process(
            IDictionary<string, CarbonFactorClipboardModel> nonConflictingCarbonFactors,
            IDictionary<CarbonFactorResolutionDto, CarbonFactorResolutionDecision?> conflictedCarbonFactors,
            CarbonFactorResolutionDecision defaultCarbonFactorDecision,
            IEnumerable<IHaveAName> existingNames);
    }
}
