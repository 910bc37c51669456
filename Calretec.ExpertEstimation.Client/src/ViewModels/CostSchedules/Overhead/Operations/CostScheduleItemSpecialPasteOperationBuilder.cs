/*
 * Collects the lines of a multi-column overhead paste, each keyed by its line id, and remembers
 * the order in which they were inserted. AddChange parses one pasted value into the matching typed
 * property of a line's item and records the field in the item's Fields mask. A value that does not
 * parse leaves both the property and the mask unchanged. GetOperation packs all lines, in
 * insertion order, into one special paste request with the calculation mode and builds the
 * operation through the injected factory. Each line must be inserted before AddChange is called
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations
{
    /// <summary>
    /// Collects the rows of a multi-column paste into new overhead schedule items: Insert adds a
    /// line at a line number, AddChange sets one pasted field of it (as text, or a user column id
    /// and value). GetOperation builds the one special paste operation for all the lines.
    /// </summary>
    public class CostScheduleItemSpecialPasteOperationBuilder
    {
        private readonly CostEstimateCalculationMode _costEstimateCalculationMode;
        private readonly CostScheduleItemSpecialPasteOperation.Factory _insertOperationFactory;
        /// <summary>
        /// Insertion order of line ids, which becomes the order of the requests sent to the server.
        /// </summary>
        private readonly List<Guid> _lineOrder = new List<Guid>();
        /// <summary>
        /// Lets AddChange find a line's request by its id.
        /// </summary>
        private readonly Dictionary<Guid, OverheadCostScheduleItemSpecialPasteRequestDto> _linesById = new Dictionary<Guid, OverheadCostScheduleItemSpecialPasteRequestDto>();

        public CostScheduleItemSpecialPasteOperationBuilder(CostEstimateCalculationMode costEstimateCalculationMode,
            CostScheduleItemSpecialPasteOperation.Factory insertOperationFactory)
        {
            _costEstimateCalculationMode = costEstimateCalculationMode;
            _insertOperationFactory = insertOperationFactory;
        }

        public void Insert(Guid lineId, int lineNumber)
        {
            var line = new OverheadCostScheduleItemSpecialPasteRequestDto(lineNumber);
            line.CostScheduleItem.Id = lineId;
            line.CostScheduleItem.LineNumber = lineNumber;
            // The indexer replaces any earlier request stored under the same id instead of
            // throwing.
            _linesById[lineId] = line;
            _lineOrder.Add(lineId);
        }

        /// <summary>
        /// Sets a pasted field of the line; text that does not fit the field leaves it unset.
        /// </summary>
        public void AddChange(Guid lineId, OverheadCostScheduleItemFields field, object value)
        {
            if (!_linesById.TryGetValue(lineId, out var line))
            {
                // AddChange for an id that Insert never added fails instead of creating the line.
                throw new InvalidOperationException("The line was not inserted before its fields were set.");
            }

            var item = line.CostScheduleItem;
            // A non-string value is converted with ToString and null stays null. The user column
            // case reads value directly, not this text.
            var text = value as string ?? value?.ToString();

            switch (field)
            {
                case OverheadCostScheduleItemFields.ItemNumber:
                    item.ItemNumber = text;
                    break;
                case OverheadCostScheduleItemFields.Description:
                    item.Description = text;
                    break;
                case OverheadCostScheduleItemFields.Unit:
                    item.Unit = text;
                    break;
                case OverheadCostScheduleItemFields.Formula:
                    item.Formula = text;
                    break;
                case OverheadCostScheduleItemFields.Quantity:
                    // For the decimal fields, blank text sets null and still marks the field as
                    // pasted. Text that does not parse returns before the mask is updated, so the
                    // field stays unset.
                    if (!TrySet(text, v => item.Quantity = v)) return;
                    break;
                case OverheadCostScheduleItemFields.EstimatedQuantity:
                    if (!TrySet(text, v => item.EstimatedQuantity = v)) return;
                    break;
                case OverheadCostScheduleItemFields.Duration:
                    if (!TrySet(text, v => item.Duration = v)) return;
                    break;
                case OverheadCostScheduleItemFields.AnticipatedRate:
                    if (!TrySet(text, v => item.AnticipatedRate = v)) return;
                    break;
                case OverheadCostScheduleItemFields.AnticipatedTotal:
                    if (!TrySet(text, v => item.AnticipatedTotal = v)) return;
                    break;
                case OverheadCostScheduleItemFields.LockedSellRate:
                    if (!TrySet(text, v => item.LockedSellRate = v)) return;
                    break;
                case OverheadCostScheduleItemFields.ExcludedFromProject:
                    // bool.TryParse accepts only "true" or "false", in any case; text such as
                    // "yes" or "1" is ignored.
                    if (!bool.TryParse(text, out var excluded)) return;
                    item.ExcludedFromProject = excluded;
                    break;
                case OverheadCostScheduleItemFields.ItemState:
                    // The enum fields match member names in any case; Enum.TryParse also accepts
                    // numeric text.
                    if (!Enum.TryParse(text, true, out CostScheduleItemState state)) return;
                    item.ItemState = state;
                    break;
                case OverheadCostScheduleItemFields.ItemType:
                    if (!Enum.TryParse(text, true, out CostScheduleItemType itemType)) return;
                    item.ItemType = itemType;
                    break;
                case OverheadCostScheduleItemFields.DurationType:
                    if (!Enum.TryParse(text, true, out DurationPeriodLength durationType)) return;
                    item.DurationType = durationType;
                    break;
                case OverheadCostScheduleItemFields.EstimateRepresents:
                    if (!Enum.TryParse(text, true, out EstimateRepresents represents)) return;
                    item.EstimateRepresents = represents;
                    break;
                case OverheadCostScheduleItemFields.ResourceId:
                case OverheadCostScheduleItemFields.ResourceName:
                    // The resource is pasted by name; the server finds it in the project.
                    item.ResourceName = text;
                    // A ResourceId column is stored as a resource name, so the ResourceName flag
                    // is recorded for either column.
                    field = OverheadCostScheduleItemFields.ResourceName;
                    break;
                case OverheadCostScheduleItemFields.ResourceNameAsCostEstimate:
                    item.ResourceNameAsCostEstimate = text;
                    break;
                case OverheadCostScheduleItemFields.UserColumnValue:
                    // Only a column id paired with a value is accepted. The value is kept as text,
                    // and a later value for the same column replaces the earlier one.
                    if (!(value is KeyValuePair<Guid, object> userColumnValue)) return;
                    item.UserColumnValues ??= new Dictionary<Guid, string>();
                    item.UserColumnValues[userColumnValue.Key] = userColumnValue.Value?.ToString();
                    break;
                default:
                    // Fields not handled here are dropped without being marked in the mask.
                    return;
            }

            // Fields is a flags mask. Each accepted change adds its field's bit, so the request
            // records which fields were pasted.
            item.Fields |= field;
        }

        public IReversibleOperation GetOperation(Guid lockScope)
        {
            if (!_lineOrder.Any())
            {
                // With no lines, the shared Stop operation is returned and the factory is never
                // called.
                return ReversibleOperationBase.Stop;
            }

            return _insertOperationFactory(lockScope, new OverheadCostScheduleSpecialPasteRequest
            {
                CostEstimateCalculationMode = _costEstimateCalculationMode,
                ItemSpecialPasteRequests = _lineOrder.Select(id => _linesById[id]).ToList()
            });
        }

        private static bool TrySet(string text, Action<decimal?> set)
        {
            // Blank or whitespace text counts as success and clears the value to null.
            if (string.IsNullOrWhiteSpace(text))
            {
                set(null);
                return true;
            }

            // NumberStyles.Any with the current culture allows thousands separators, currency
            // symbols and signs. For example, "1,234.50" parses to 1234.50 under an English
            // culture.
            if (!decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var number))
            {
                return false;
            }

            set(number);
            return true;
        }
    }
}
