/*
 * Creates overhead cost schedule items for a project in several ways: appending blank items to a
 * scope, inserting blanks at a line number, pasting from a request, with or without a target item,
 * special-pasting, and re-inserting items together with their formulas. The insert and paste
 * methods take a clientId, while appending and re-inserting do not.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IOverheadCostScheduleItemCreationDomainService
    {
        /// <summary>
        /// Adds numberToAdd items under scopeReferenceId; the caller passes the default estimate
        /// calculation mode.
        /// </summary>
        AddOverheadScheduleItemsResponse AddOverheadCostScheduleItems(
            Guid projectId,
            Guid scopeReferenceId,
            int numberToAdd,
            CostEstimateCalculationMode defaultEstimateMode
        );

        InsertBlankOverheadScheduleItemsResponse InsertOverheadCostScheduleItems(
            Guid projectId,
            int clientId,
            int numberToInsert,
            int insertAtLineNumber,
            CostEstimateCalculationMode defaultEstimateMode
        );

        /// <summary>
        /// Paste anchored on targetItemId; pasteAsAdd defaults to false here and in the paste
        /// below.
        /// </summary>
        OverheadCostScheduleItemPasteResponse PasteOverheadCostScheduleItemsUsingTargetItemId(
            Guid projectId,
            int clientId,
            Guid targetItemId,
            OverheadCostSchedulePasteRequest request,
            bool pasteAsAdd = false
        );

        OverheadCostScheduleItemPasteResponse PasteOverheadCostScheduleItems(
            Guid projectId,
            int clientId,
            OverheadCostSchedulePasteRequest request,
            bool pasteAsAdd = false
        );

        /// <summary>
        /// undoableOperationId is nullable, so re-insertion can be called without an undo operation
        /// id.
        /// </summary>
        ReInsertOverheadCostScheduleItemsResponse ReInsert(
            Guid projectId,
            List<OverheadCostScheduleItemReInsertModel> requests,
            List<FormulaReinsertModel> formulaReinsertModels,
            Guid? undoableOperationId
        );

        OverheadCostScheduleSpecialPasteResponse SpecialPasteOverheadCostScheduleItems(
            Guid projectId,
            int clientId,
            List<OverheadCostScheduleItemSpecialPasteRequestDto> requests,
            CostEstimateCalculationMode defaultEstimateMode
        );
    }
}
