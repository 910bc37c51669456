/*
 * Declares the contract that turns a clipboard copy of cost estimate details into cost estimate
 * line DTOs to paste into an estimate at a given line number. Both overloads take the same
 * clipboard model, known resources, formula transformer, quantity factor and map of pasted to
 * updated resource ids. They differ in how the global, matrix and take-off defines and the
 * calculation mode are supplied.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.CopyPaste;

public interface ICostEstimateLineBuilder
{
    /// <summary>
    /// Receives the defines and take-off sets as paste requests, and the mode as a source mode plus
    /// an optional target mode. Duration may be null, and quantityFactor and
    /// targetSupportMatrixItems fall back to 1.0 and true when omitted.
    /// </summary>
    IEnumerable<CostEstimateLineDto> BuildCostEstimateLinesForPaste(
        CostEstimateDetailsClipboardModel pastedEstimateModel,
        IEnumerable<ResourceModel> knownResources,
        IEnumerable<GlobalDefinePasteRequestDto> globalDefinePasteRequests,
        IEnumerable<TakeOffSetPasteRequest> takeOffDefinePasteRequests,
        IEnumerable<GlobalDefinePasteRequestDto> matrixDefinePasteRequests,
        int insertAtLineNumber,
        CostEstimateCalculationMode fromMode,
        CostEstimateCalculationMode? toMode,
        IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
        IDictionary<Guid, Guid> updatedResourceIdsByPastedResourceId,
        decimal? duration,
        decimal quantityFactor = 1.0m,
        bool targetSupportMatrixItems = true);

    /// <summary>
    /// Receives resolution DTOs for global, matrix and take-off defines, and one mode resolution
    /// model in place of separate modes. It takes no duration and has no default arguments.
    /// </summary>
    IEnumerable<CostEstimateLineDto> BuildCostEstimateLinesForPaste(
        CostEstimateDetailsClipboardModel pastedEstimateModel,
        IEnumerable<ResourceModel> knownResources,
        IEnumerable<GlobalDefineResolutionDto> globalDefineConflicts,
        IEnumerable<GlobalDefineResolutionDto> matrixDefineConflicts,
        IEnumerable<TakeOffSetResolutionDto> takeOffConflicts,
        int insertAtLineNumber,
        CostEstimateModeResolutionModel estimateModeResolution,
        IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
        IDictionary<Guid, Guid> updatedResourceIdsByPastedResourceId,
        decimal quantityFactor,
        bool targetSupportMatrixItems);
}
