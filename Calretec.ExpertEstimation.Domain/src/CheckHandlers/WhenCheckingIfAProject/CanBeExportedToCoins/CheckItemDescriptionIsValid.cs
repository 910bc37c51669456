/*
 * Flags cost schedule item descriptions that are missing or longer than 300 characters before a
 * project is exported to Coins, recording them as warnings rather than errors. Check loads the
 * items through the base class, then runs the same presence and length checks once for the direct
 * and once for the overhead schedule, each item identified by its schedule type and line number.
 */
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.ProjectManagement.ExportToCoins;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins
{
    public sealed class CheckItemDescriptionIsValid : CheckCostScheduleItemsBase
    {
        /// <summary>
        /// Field label shared by the presence and length checks, so both messages name the same
        /// field.
        /// </summary>
        private const string Field = "Item Description";
        private const int MaxLength = 300;

        public CheckItemDescriptionIsValid(IDirectCostScheduleRepository directCostScheduleRepository,
                                           IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
                                           IOverheadCostScheduleRepository overheadCostScheduleRepository,
                                           IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository)
        : base(directCostScheduleRepository, directCostScheduleCalculationResultsRepository, overheadCostScheduleRepository, overheadCostScheduleCalculationResultsRepository)
        { }

        public override void Check(CanExportToCoinsCheck check)
        {
            // A direct cast, so a ValidationDto of any other type throws InvalidCastException
            // here.
            var includeChildItems = ((CoinsExportDtoBase) check.ValidationDto).IncludeChildItems;

            // If the items cannot be loaded, this handler adds no warnings at all.
            if (!TryGetCostScheduleItems(check.ProjectId, includeChildItems, out var scheduleItems))
                return;
           
            // Direct schedule runs first, so its warnings precede the overhead ones in the list.
            Validate(check, scheduleItems, CostScheduleType.DirectCostSchedule);
            Validate(check, scheduleItems, CostScheduleType.OverheadCostSchedule);
        }

        private static void Validate(IExportValidationCheck check,
                                     IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems,
                                     CostScheduleType type)
        {

            // The two checks are independent, so one schedule can add up to two warnings, one
            // each.
            if(!ValidatePresence(scheduleItems, type, out var presenceError))
                check.Warnings.Add(presenceError);

            if (!ValidateMaxLength(scheduleItems, type, out var maxLengthError))
                check.Warnings.Add(maxLengthError);
        }
        
        private static bool ValidateMaxLength(IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems, CostScheduleType type, out string error) =>
            CheckMaxLength<ICostScheduleItem>.IsValid(Field, MaxLength, scheduleItems[type], scheduleItem => $"{type.ToDescription()} line {scheduleItem.LineNumber}", scheduleItem => scheduleItem.Description, out error);

        /// <summary>
        /// Same labelling and value as the length check, so messages from both line up.
        /// </summary>
        private static bool ValidatePresence(IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems, CostScheduleType type, out string error) =>
            CheckPresence<ICostScheduleItem>.IsValid(Field, scheduleItems[type], scheduleItem => $"{type.ToDescription()} line {scheduleItem.LineNumber}", scheduleItem => scheduleItem.Description, out error);
    }
}
