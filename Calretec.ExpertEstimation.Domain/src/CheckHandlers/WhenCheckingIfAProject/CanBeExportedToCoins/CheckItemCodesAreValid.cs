/*
 * Validates the item codes that a COINS export would send for a project's direct and overhead cost
 * schedule items. Check uses the base class to get the filtered items and stops silently when
 * there are none. If the validation DTO carries no item code column (Guid.Empty), each item's
 * ItemNumber is checked. Otherwise, the chosen project user column's value on each item is
 * checked. For each schedule type, presence and maximum length are tested separately, so one type
 * can add up to two messages to check.Errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckItemCodesAreValid : CheckCostScheduleItemsBase
    {
        private const string Field = "Item Code";
        /// <summary>
        /// This is the maximum length for whichever value is used as the item code, whether
        /// ItemNumber or a user column value.
        /// </summary>
        private const int MaxLength = 12;

        private readonly IProjectRepository _projectRepository;

        public CheckItemCodesAreValid(IDirectCostScheduleRepository directCostScheduleRepository,
                                      IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
                                      IOverheadCostScheduleRepository overheadCostScheduleRepository,
                                      IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
                                      IProjectRepository projectRepository) : base(directCostScheduleRepository, directCostScheduleCalculationResultsRepository, overheadCostScheduleRepository, overheadCostScheduleCalculationResultsRepository)
        {
            _projectRepository = projectRepository;
        }

        public override void Check(CanExportToCoinsCheck check)
        {
            var projectId = check.ProjectId;
            var includeChildItems = check.ValidationDto.IncludeChildItems;
            var itemCodeId = check.ValidationDto.ItemCodeId;

            // No items in either schedule means nothing to validate, and no error is raised for
            // that case.
            if (!TryGetCostScheduleItems(projectId, includeChildItems, out var scheduleItems))
            {
                return;
            }

            // Guid.Empty marks that no user column was chosen, so ItemNumber serves as the item
            // code.
            if (itemCodeId == Guid.Empty)
            {
                ValidateLineNumbers(check, scheduleItems);
            }
            else
            {
                ValidateUserColumns(projectId, itemCodeId, check, scheduleItems);
            }
        }

        private static void ValidateLineNumbers(IExportValidationCheck check, IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems)
        {
            ValidateLineNumbers(check, scheduleItems, CostScheduleType.DirectCostSchedule);
            ValidateLineNumbers(check, scheduleItems, CostScheduleType.OverheadCostSchedule);
        }

        /// <summary>
        /// Presence and length are checked independently, so a schedule can report both a missing
        /// value and an over-long value at once.
        /// </summary>
        private static void ValidateLineNumbers(IExportValidationCheck check, IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems, CostScheduleType type)
        {
            if (!ValidatePresence("Item Number", scheduleItems[type], scheduleItem => scheduleItem.ItemNumber, type, out var error))
            {
                check.Errors.Add(error);
            }

            if (!ValidateMaxLength("Item Number", scheduleItems[type], scheduleItem => scheduleItem.ItemNumber, type, out var maxLengthError))
            {
                check.Errors.Add(maxLengthError);
            }
        }

        /// <summary>
        /// If the column id does not match any schedule user column on the project, or the project
        /// cannot be read, the method returns without adding an error.
        /// </summary>
        private void ValidateUserColumns(Guid projectId, Guid? itemCodeId, IExportValidationCheck check, IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems)
        {
            if (!TryGetColumn(projectId, itemCodeId, out var userColumn))
            {
                return;
            }

            ValidateUserColumns(check, userColumn, scheduleItems, CostScheduleType.DirectCostSchedule);
            ValidateUserColumns(check, userColumn, scheduleItems, CostScheduleType.OverheadCostSchedule);
        }

        private static void ValidateUserColumns(IExportValidationCheck check, IUserDefinedColumn userColumn, IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems, CostScheduleType type)
        {
            // An item with no stored value for the column gets null from GetValueOrDefault, which
            // the presence check receives as the value.
            if (!ValidatePresence($"Item Code ({userColumn.Name})", scheduleItems[type], scheduleItem => scheduleItem.UserColumnValues.GetValueOrDefault(userColumn.Id), type, out var error))
            {
                check.Errors.Add(error);
            }

            if (!ValidateMaxLength($"Item Code ({userColumn.Name})", scheduleItems[type], scheduleItem => scheduleItem.UserColumnValues.GetValueOrDefault(userColumn.Id), type, out var maxLengthError))
            {
                check.Errors.Add(maxLengthError);
            }
        }

        private static bool ValidateMaxLength(string field,
                                              IEnumerable<ICostScheduleItem> scheduleItems, 
                                              Func<ICostScheduleItem, string> valueSelector,
                                              CostScheduleType type, 
                                              out string error)
        {
            return CheckMaxLength<ICostScheduleItem>.IsValid(field, MaxLength, scheduleItems, scheduleItem => $"{type.ToDescription()} line {scheduleItem.LineNumber}", valueSelector, out error);
        }

        private static bool ValidatePresence(string field,
                                             IEnumerable<ICostScheduleItem> scheduleItems,
                                             Func<ICostScheduleItem, string> valueSelector,
                                             CostScheduleType type,
                                             out string error)
        {
            return CheckPresence<ICostScheduleItem>.IsValid(field, scheduleItems, scheduleItem => $"{type.ToDescription()} line {scheduleItem.LineNumber}", valueSelector, out error);
        }

        /// <summary>
        /// The column is searched only among the project's ScheduleUserColumns, matching on Id. The
        /// first match wins.
        /// </summary>
        private bool TryGetColumn(Guid projectId, Guid? userColumnId, out IUserDefinedColumn userColumn)
        {
            var project = _projectRepository.GetForRead(projectId, true);
            // A null project short-circuits to a null column, which makes this method return
            // false.
            userColumn = project?.ProjectUserColumns.ScheduleUserColumns.FirstOrDefault(column => column.Id == userColumnId);
            return userColumn != null;
        }
    }
}
