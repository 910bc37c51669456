/*
 * Declares pasting a clipboard cost estimate into an existing cost estimate of a project and
 * returns the resulting lines. The caller supplies everything the paste must reconcile against:
 * current project resources, matrices, resources renamed during the paste, new global defines and
 * take-off set resolutions.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface ICostEstimateCreationDomainService
    {
        /// <summary>
        /// The optional arguments default to no strict line-count match, mapping over existing
        /// lines, no conversion of clipboard lines to the source estimate mode, and a quantity
        /// factor of 1.0.
        /// </summary>
        IEnumerable<ICostEstimateLine> PasteEstimate(
            Guid projectId,
            CostEstimateClipboardModel costEstimateClipboardModel,
            CostEstimateCalculationMode estimateMode,
            CostEstimate costEstimate,
            IEnumerable<IResource> currentProjectResources,
            Matrices matrices,
            IDictionary<string, string> renamedResourcesDuringPaste,
            IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines,
            IEnumerable<TakeOffSetPasteRequest> takeOffSetResolutions,
            bool costEstimateLineCountMustMatchExistingData = false,
            bool mapOverExistingCostEstimateLines = true,
            bool convertClipboardLinesToSourceEstimateMode = false,
            decimal quantityFactor = 1.0M);
    }
}
