/*
 * Validates the user columns chosen as level codes against the direct and overhead cost schedule
 * items before a project is exported, adding messages to the check's error list instead of
 * throwing. Check first loads the project's schedule columns that match the chosen ids, then gets
 * the cost schedule items through the base class. It stops silently if either step fails. Then,
 * for each level in turn, it resolves that level's column and runs a presence test and a length
 * test on both schedule types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Models;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckLevelCodesAreValid : CheckCostScheduleItemsBase
    {
        #region Fields

        /// <summary>
        /// Passed to CheckMaxLength as its length limit for level code values.
        /// </summary>
        private const int MaxLength = 8;
        private readonly IProjectRepository _projectRepository;

        #endregion

        #region Constructors

        public CheckLevelCodesAreValid
        (
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IProjectRepository projectRepository
        )
            : base
            (
                directCostScheduleRepository,
                directCostScheduleCalculationResultsRepository,
                overheadCostScheduleRepository,
                overheadCostScheduleCalculationResultsRepository
            )
        {
            _projectRepository = projectRepository;
        }

        #endregion

        #region Methods

        public override void Check(CanExportToCoinsCheck check)
        {
            bool includeChildItems = check.ValidationDto.IncludeChildItems;
            Guid projectId = check.ProjectId;

            // Null ids stay in this sequence, but Contains never matches a null against a column
            // id, and TryGetColumn rejects them later.
            IEnumerable<Guid?> levelIds = check.ValidationDto.LevelCodeIds.Values;

            UserColumn[] projectColumns;
            // If the project is missing, or none of its schedule columns is among the chosen ids,
            // the check ends without adding any error.
            if (!TryGetProjectColumns(projectId, levelIds, out projectColumns))
                return;

            Dictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems;
            // A false result from the base class also ends the check with no error added.
            if (!TryGetCostScheduleItems(projectId, includeChildItems, out scheduleItems))
                return;

            foreach (var pair in check.ValidationDto.LevelCodeIds)
            {
                int level = pair.Key;
                Guid? userColumnId = pair.Value;

                IUserDefinedColumn userColumn;
                // A level with a null id, or whose column was not fetched above, ends the whole
                // loop. Later levels are not validated and no error is added for it.
                if (!TryGetColumn(projectColumns, userColumnId, out userColumn))
                    return;

                Validate(check, level, userColumn, scheduleItems, CostScheduleType.DirectCostSchedule);
                Validate(check, level, userColumn, scheduleItems, CostScheduleType.OverheadCostSchedule);
            }
        }

        /// <summary>
        /// Runs both tests for one level and one schedule type. They are independent, so one level
        /// may add two errors per type. The out variable is reused, and an error is added only when
        /// its test returns false.
        /// </summary>
        private static void Validate
        (
            IExportValidationCheck check,
            int level,
            IUserDefinedColumn userColumn,
            IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems,
            CostScheduleType type
        )
        {
            if (!ValidatePresence(level, userColumn, scheduleItems, type, out var error))
                check.Errors.Add(error);

            if (!ValidateMaxLength(level, userColumn, scheduleItems, type, out error))
                check.Errors.Add(error);
        }

        private static bool ValidateMaxLength
        (
            int level,
            IUserDefinedColumn userColumn,
            IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems,
            CostScheduleType type,
            out string error
        )
        {
            // For level 2 mapped to a column named Trade, the label reads "Level 2 Code (Trade)".
            // Each item is described by its schedule type description and line number. Its value
            // is read from UserColumnValues by column id, giving the default when the item has no
            // entry.
            return CheckMaxLength<ICostScheduleItem>.IsValid(
                $"Level {level} Code ({userColumn.Name})",
                MaxLength,
                scheduleItems[type],
                scheduleItem => $"{type.ToDescription()} line {scheduleItem.LineNumber}",
                scheduleItem => scheduleItem.UserColumnValues.GetValueOrDefault(userColumn.Id),
                out error
            );
        }

        private static bool ValidatePresence
        (
            int level,
            IUserDefinedColumn userColumn,
            IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems,
            CostScheduleType type,
            out string error
        )
        {
            // Uses the same label, items and selectors as ValidateMaxLength, but with no length
            // limit.
            return CheckPresence<ICostScheduleItem>.IsValid(
                $"Level {level} Code ({userColumn.Name})",
                scheduleItems[type],
                scheduleItem => $"{type.ToDescription()} line {scheduleItem.LineNumber}",
                scheduleItem => scheduleItem.UserColumnValues.GetValueOrDefault(userColumn.Id),
                out error
            );
        }

        /// <summary>
        /// Only the project's schedule columns are searched, not its resource columns, keeping
        /// those whose id is among the chosen level ids.
        /// </summary>
        private bool TryGetProjectColumns(Guid projectId, IEnumerable<Guid?> levelIds, out UserColumn[] projectColumns)
        {
            projectColumns = null;

            var project = _projectRepository.GetForRead(projectId);
            if (project is null)
                return false;

            projectColumns = project.ProjectUserColumns.ScheduleUserColumns
                .Where(userColumn => levelIds.Contains(userColumn.Id))
                .ToArray();

            return !projectColumns.IsNullOrEmpty();
        }

        private static bool TryGetColumn(IEnumerable<UserColumn> projectColumns, Guid? userColumnId,
            out IUserDefinedColumn userColumn)
        {
            userColumn = null;

            if (!userColumnId.HasValue)
                return false;

            // SingleOrDefault throws if two fetched columns share this id, rather than picking
            // one.
            userColumn = projectColumns.SingleOrDefault(column => column.Id == userColumnId);

            return userColumn is not null;
        }

        #endregion
    }
}
