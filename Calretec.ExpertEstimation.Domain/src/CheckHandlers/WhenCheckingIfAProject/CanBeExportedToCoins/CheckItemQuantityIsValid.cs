/*
 * Checks that every direct and overhead cost schedule item has a quantity before a Coins export,
 * and records each failure as an error. The base class loads the items, honouring the export's
 * IncludeChildItems flag. Each schedule type is then checked in turn through the shared presence
 * check, with the quantity turned into text.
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
    /// <summary>
    /// A missing quantity is added to Errors, where a missing description only adds a warning.
    /// </summary>
    public sealed class CheckItemQuantityIsValid : CheckCostScheduleItemsBase
    {
        /// <summary>
        /// This label goes into the error text, so renaming it changes what users read.
        /// </summary>
        private const string Field = "Item Quantity";

        /// <summary>
        /// The repositories are only passed to the base class, which uses them to load the items.
        /// </summary>
        public CheckItemQuantityIsValid(IDirectCostScheduleRepository directCostScheduleRepository,
                                        IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
                                        IOverheadCostScheduleRepository overheadCostScheduleRepository,
                                        IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository)
        : base(directCostScheduleRepository, directCostScheduleCalculationResultsRepository, overheadCostScheduleRepository, overheadCostScheduleCalculationResultsRepository)
        { }

        public override void Check(CanExportToCoinsCheck check)
        {
            // The cast throws InvalidCastException when ValidationDto is not a CoinsExportDtoBase.
            var includeChildItems = ((CoinsExportDtoBase) check.ValidationDto).IncludeChildItems;

            // If the items can't be loaded, no error is added.
            if (!TryGetCostScheduleItems(check.ProjectId, includeChildItems, out var scheduleItems))
                return;

            // Each schedule type adds at most one error, and Manpower comes before Goods.
            if (!ValidatePresence(scheduleItems, CostScheduleType.DirectCostSchedule, out var manpowerPresenceError))
                check.Errors.Add(manpowerPresenceError);

            // This check runs even when the first one failed, so one export can report two errors.
            if(!ValidatePresence(scheduleItems, CostScheduleType.OverheadCostSchedule, out var goodsPresenceError))
                check.Errors.Add(goodsPresenceError);

        }

        private static bool ValidatePresence(IReadOnlyDictionary<CostScheduleType, IEnumerable<ICostScheduleItem>> scheduleItems, CostScheduleType type, out string error) =>
            CheckPresence<ICostScheduleItem>.IsValid(Field, scheduleItems[type], scheduleItem => $"{type.ToDescription()} line {scheduleItem.LineNumber}", scheduleItem => $"{scheduleItem.Quantity}", out error);
    }
}
