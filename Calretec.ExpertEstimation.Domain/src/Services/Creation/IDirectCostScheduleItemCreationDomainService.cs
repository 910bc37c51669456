/*
 * Creates direct cost schedule items for a project in several ways: appending blank items to a
 * scope, inserting blanks at a line number, re-inserting items together with their formulas, and
 * pasting or special-pasting from requests. The insert and paste methods also take a clientId,
 * while appending and re-inserting do not.
 */
using System;
using System.Collections.Generic;

using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    public interface IDirectCostScheduleItemCreationDomainService
    {
        /// <summary>
        /// Adds numberToAdd items under scopeReferenceId; the caller passes the default estimate
        /// calculation mode.
        /// </summary>
        AddDirectScheduleItemsResponse AddDirectCostScheduleItems(
            Guid projectId,
            Guid scopeReferenceId,
            int numberToAdd,
            CostEstimateCalculationMode defaultEstimateMode
        );

        InsertBlankDirectScheduleItemsResponse InsertDirectCostScheduleItems(
            Guid projectId,
            int clientId,
            int numberToInsert,
            int insertAtLineNumber,
            CostEstimateCalculationMode defaultEstimateMode
        );

        /// <summary>
        /// undoableOperationId is nullable, so re-insertion can be called without an undo operation
        /// id.
        /// </summary>
        ReInsertDirectCostScheduleItemsResponse ReInsert(
            Guid projectId,
            List<DirectCostScheduleItemReInsertModel> requests,
            List<FormulaReinsertModel> formulaReinsertModels,
            Guid? undoableOperationId
        );

        DirectCostScheduleItemPasteResponse PasteDirectCostScheduleItems(
            Guid projectId,
            int clientId,
            DirectCostSchedulePasteRequest requests,
            bool pasteAsAdd = false
        );

        /// <summary>
        /// Same as the paste above, but anchored on targetItemId; in both, pasteAsAdd defaults to
        /// false.
        /// </summary>
        DirectCostScheduleItemPasteResponse PasteDirectCostScheduleItemsUsingTargetItemId(
            Guid projectId,
            int clientId,
            Guid targetItemId,
            DirectCostSchedulePasteRequest request,
            bool pasteAsAdd = false
        );

        DirectCostScheduleSpecialPasteResponse SpecialPasteDirectCostScheduleItems(
            Guid projectId,
            int clientId,
            List<DirectCostScheduleItemSpecialPasteRequestDto> requests,
            CostEstimateCalculationMode defaultEstimateMode
        );
    }
}
