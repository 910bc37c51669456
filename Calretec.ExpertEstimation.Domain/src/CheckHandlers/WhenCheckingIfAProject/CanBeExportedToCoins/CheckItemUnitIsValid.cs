/*
 * Adds export warnings for cost schedule items whose unit is missing or too long, as one step of
 * checking whether a project can be exported. Check fetches the project's items through the base
 * class, then runs the same presence and length tests on the direct schedule and then the overhead
 * schedule. Any failure is appended to the shared check's Warnings list.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckItemUnitIsValid :
        CheckCostScheduleItemsBase
    {
        private const string Field = "Item Unit";
        /// <summary>
        /// Units are compared against this many characters by the length test.
        /// </summary>
        private const int MaxLength = 3;

        public CheckItemUnitIsValid(
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository) :

            base(
                directCostScheduleRepository,
                directCostScheduleCalculationResultsRepository,
                overheadCostScheduleRepository,
                overheadCostScheduleCalculationResultsRepository)
        {}

        public override void Check(CanExportToCoinsCheck check)
        {
            // Passed to the base lookup together with the project id.
            var includeChildItems = check.ValidationDto.IncludeChildItems;

            if (!TryGetCostScheduleItems(
                    check.ProjectId,
                    includeChildItems,
                    out var validationScheduleItems))
            {
                // If the items cannot be fetched, this check adds no warnings at all.
                return;
            }

            Validate(check, validationScheduleItems, CostScheduleType.DirectCostSchedule);
            Validate(check, validationScheduleItems, CostScheduleType.OverheadCostSchedule);
        }

        /// <summary>
        /// The two tests run independently, so one schedule can add up to two warnings, one per
        /// failed test.
        /// </summary>
        private static void Validate(
            IExportValidationCheck check,
            IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems,
            CostScheduleType type)
        {
            // Each warning comes from the helper's out value and is only added when its test
            // fails.
            if (!ValidatePresence(scheduleItems, type, out var absenceWarning))
            {
                check.Warnings.Add(absenceWarning);
            }

            if (!ValidateMaxLength(scheduleItems, type, out var maxLengthWarning))
            {
                check.Warnings.Add(maxLengthWarning);
            }
        }

        private static bool ValidateMaxLength(
            IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems,
            CostScheduleType type,
            out string error)
        {
            return CheckMaxLength<ICostScheduleItem>.IsValid(
                Field,
                MaxLength,
                scheduleItems[type],
                scheduleItem => $"{EnumExtensions.ToDescription(type)} line {scheduleItem.LineNumber}",
                scheduleItem => scheduleItem.Unit,
                out error);
        }

        private static bool ValidatePresence(
            IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems,
            CostScheduleType type,
            out string error)
        {
            // This uses the same label and unit selectors as the length test, so both warnings
            // point to items in the same way.
            return CheckPresence<ICostScheduleItem>.IsValid(
                Field,
                scheduleItems[type],
                scheduleItem => $"{EnumExtensions.ToDescription(type)} line {scheduleItem.LineNumber}",
                scheduleItem => scheduleItem.Unit,
                out error);
        }
    }
}
