/*
 * Converts imported schedule item records into cost schedule item export models for direct and
 * overhead items. MapOverheadItem and MapDirectItem each run MapCommon first, which fills the
 * shared fields, maps the item's own cost estimate through the cost estimate mapper and applies
 * the nominate mapping. Direct items then get their item type, hidden flag and spread-pool flags.
 * Overhead items get percentage allocations to direct items resolved through a lookup. Failures in
 * either entry point are rethrown as ImportException carrying the item's line number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class CostScheduleItemMapper : ICostScheduleItemMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;
        private readonly ICostEstimateMapper _costEstimateMapper;
        private readonly INominateMapper _nominateMapper;

        public CostScheduleItemMapper(Func<string, IArrayParser> arrayParser, ICostEstimateMapper costEstimateMapper, INominateMapper nominateMapper)
        {
            _arrayParser = arrayParser;
            _costEstimateMapper = costEstimateMapper;
            _nominateMapper = nominateMapper;
        }

        /// <summary>
        /// ItemType 2 marks an overhead item as excluded from the project. Allocations come last
        /// because they write into the SpecificSpreadAllocations dictionary that MapCommon creates.
        /// </summary>
        public CostScheduleItemExportModel MapOverheadItem(VOScheduleItem voitem, ImportResult result, Dictionary<string, int> directIdLookup)
        {
            try
            {
                var exportModel = MapCommon(voitem, result, false);
                exportModel.ExcludedFromProject = voitem.ItemType == 2;
                MapSpecificAllocations(exportModel, voitem, directIdLookup);
                return exportModel;
            }
            catch (Exception ex)
            {
                throw new ImportException($"Error mapping cost schedule line '{voitem.LineNo}'", ex);
            }
        }

        /// <summary>
        /// With ClcLkVal set, weighting uses entered percentages, the total starts at zero and each
        /// allocation is stored as null. Without it, weighting follows item value, the total starts
        /// null and each allocation stores its percentage. Each parsed entry is a percentage
        /// followed by a key; entries whose trimmed key is not in directIdLookup are skipped.
        /// </summary>
        public void MapSpecificAllocations(CostScheduleItemExportModel item, VOScheduleItem voitem, Dictionary<string, int> directIdLookup)
        {
            var clcLkVal = voitem.ClcLkVal;

            item.TotalPercentageAllocated = clcLkVal ? decimal.Zero : (decimal?)null;
            item.ItemWeighting = clcLkVal ? CostScheduleItemWeighting.EnteredPercentage : CostScheduleItemWeighting.ItemValue;

            var decodedCosts = _arrayParser(voitem.ItemLink).Parse();

            foreach (var array in decodedCosts)
            {
                var oh = (object[])array;

                if (oh != null)
                {
                    // oh[0] must be a boxed decimal, because unboxing to decimal fails for any
                    // other boxed type; a value of 25 becomes 0.25.
                    var percentage = (decimal) oh[0]/100;
                    var user = ((string)oh[1]).Trim();

                    if (directIdLookup.ContainsKey(user))
                    {
                        // A null total becomes zero on the first match, so matched entries of 25
                        // and 75 give a total of 1.00 in either mode.
                        item.TotalPercentageAllocated = item.TotalPercentageAllocated ?? decimal.Zero;
                        item.TotalPercentageAllocated += percentage;
                        // Dictionary.Add throws if two entries resolve to the same direct id, and
                        // MapOverheadItem wraps that as ImportException.
                        item.SpecificSpreadAllocations.Add(directIdLookup[user], !clcLkVal ? percentage : (decimal?) null);
                    }
                }
            }
        }

        /// <summary>
        /// ItemType 3 excludes a direct item, 1 makes it rate only and any other value makes it
        /// contributing, and 2 hides it unless RollUp is 2.
        /// </summary>
        public CostScheduleItemExportModel MapDirectItem(VOScheduleItem voitem, ImportResult result)
        {
            try
            {
                var exportModel = MapCommon(voitem, result, true);
                exportModel.ExcludedFromProject = voitem.ItemType == 3;
                exportModel.ItemType = voitem.ItemType == 1
                    ? CostScheduleItemType.RateOnly
                    : CostScheduleItemType.Contributing;
                exportModel.IsHidden = voitem.ItemType == 2 &&
                                       voitem.RollUp != 2;

                // Must follow MapCommon, because the spread flags depend on the Quantity and
                // Formula it set.
                AllocateSpreadPools(voitem, exportModel);

                exportModel.ZeroSellText = voitem.ZeroSellText;

                return exportModel;
            }
            catch (Exception ex)
            {
                throw new ImportException($"Error mapping cost schedule line row '{voitem.LineNo}'", ex);
            }
        }

        private void AllocateSpreadPools(VOScheduleItem voitem, CostScheduleItemExportModel item)
        {
            // && binds tighter than ||, so a line counts as having quantity when
            // Quantity.IsNotNullOrZero() holds, or when Formula is not blank and Quantity has any
            // value.
            var hasQuantityItemLine =
                item.Quantity.IsNotNullOrZero() || item.Formula.IsNotNullOrWhiteSpace() && item.Quantity.HasValue;
            if (hasQuantityItemLine &&
                (voitem.MuMode == 3 || voitem.MuMode == 4))
            {
                item.ReceivesOverheadSpread = true;
                item.ReceivesMarginSpread = true;
                item.ReceivesPreAdjustmentSpread = true;
                item.ReceivesPostAdjustmentSpread = true;
                item.ReceivesRiskAndOpportunitiesSpread = true;
                item.ReceivesHiddenItemSpread = true;
            }
            else
            {
                // Margin spread is withheld only for MuMode 1, and every other pool only for
                // MuMode 2. For example, MuMode 1 with quantity gets all pools except margin,
                // MuMode 2 gets margin only, and without quantity every flag is false.
                item.ReceivesOverheadSpread = hasQuantityItemLine && voitem.MuMode != 2;
                item.ReceivesMarginSpread = hasQuantityItemLine && voitem.MuMode != 1;
                item.ReceivesPreAdjustmentSpread = hasQuantityItemLine && voitem.MuMode != 2;
                item.ReceivesPostAdjustmentSpread = hasQuantityItemLine && voitem.MuMode != 2;
                item.ReceivesRiskAndOpportunitiesSpread = hasQuantityItemLine && voitem.MuMode != 2;
                item.ReceivesHiddenItemSpread = hasQuantityItemLine && voitem.MuMode != 2;
            }
        }

        internal CostScheduleItemExportModel MapCommon(VOScheduleItem voitem, ImportResult result, bool isDirect)
        {
            var parseResult = DescriptionParser.ParseDescription(voitem.Descript.Trim().FixNewLines(), translate: true);

            // The item's own estimate is mapped from Djc and DjcMode using the same stub resource
            // lookup as the item.
            var costEstimateExportModel = MapScheduleCostEstimate(voitem, result.StubResourceIdByName);
            DurationPeriodLength durationType;
            var hasDurationType = TryGetDurationType(voitem.DurationType, out durationType);

            var resourceName = voitem.ResName.IsNotNullOrWhiteSpace() ? voitem.ResName.Trim() : null;

            // LineNumber removes every "OH" and trims before int.Parse, so "OH 12" and "12" both
            // give 12, and non-numeric text throws FormatException. Duration is kept when it is
            // nonzero or the duration code was recognised: 0 with "W" stays 0, while 0 with an
            // unknown code becomes null. GetState throws for any state other than 0, 1 or 2.
            var exportModel = new CostScheduleItemExportModel()
            {
                ItemNumber = voitem.ItemNo.Trim(),
                Description = parseResult.Description,
                Formula = parseResult.Formula,
                Quantity = voitem.Qty.AsDecimalOrNullIfZero(),
                EstimatedQuantity = voitem.EstQty.AsDecimalOrNullIfZero(),
                Unit = voitem.Unit.Trim(),
                LineNumber = int.Parse(voitem.LineNo.Replace("OH","").Trim()),
                ResourceId = resourceName.IsNotNullOrWhiteSpace() && result.StubResourceIdByName.ContainsKey(resourceName) ? (Guid?)result.StubResourceIdByName[resourceName] : null,
                ItemState = GetState(voitem.ItemStat),
                CostEstimate = costEstimateExportModel,
                SpreadGroupName = voitem.SpreadGrp?.Trim(),
                SpecificSpreadAllocations = new Dictionary<int, decimal?>(),
                UserColumnValues = GetUserValues(voitem),
                Highlight = (SerializableColor)(voitem.Highlighted == 0 ? (Color?)null : CommonConstants.Highlight),
                Underline = voitem.Underlined,
                Italics = voitem.Italics,
                Bold = voitem.Bold,
                DurationType = durationType,
                Duration = !voitem.Duration.IsZero() || hasDurationType ? voitem.Duration : (decimal?) null,
                AnticipatedValue = voitem.AnticipatedRate.AsDecimalOrNullIfZero(),
                AnticipatedValueType = AnticipatedValueType.AnticipatedRate
            };

            // Runs after the model is built because the nominate mapper receives exportModel
            // itself, together with MuMode and whether the item is direct.
            _nominateMapper.Map(voitem.Nominate, voitem.MuMode, result, exportModel, isDirect);

            if (voitem.RateLock)
            {
                // With a rate lock, the locked sell rate is the first value parsed from TenderVal;
                // if the parse yields nothing, First throws InvalidOperationException.
                exportModel.LockedSellRate = _arrayParser(voitem.TenderVal).Parse().First().AsDecimal();
            }

            return exportModel;
        }

        /// <summary>
        /// Only exact uppercase H, W, M and D are recognised. Anything else, null included, returns
        /// false with Day as the out value, which MapCommon uses both as the type and to decide
        /// whether a zero Duration is kept.
        /// </summary>
        private bool TryGetDurationType(string voDurationType, out DurationPeriodLength durationType)
        {
            switch (voDurationType)
            {
                case "H":
                    durationType = DurationPeriodLength.Hour;
                    return true;
                case "W":
                    durationType = DurationPeriodLength.Week;
                    return true;
                case "M":
                    durationType = DurationPeriodLength.Month;
                    return true;
                case "D":
                    durationType = DurationPeriodLength.Day;
                    return true;
                default:
                    durationType = DurationPeriodLength.Day;
                    return false;
            }
        }

        /// <summary>
        /// Only non-blank fields are added, trimmed, under fixed keys; an item with none of them
        /// yields an empty dictionary.
        /// </summary>
        private IDictionary<string, string> GetUserValues(VOScheduleItem voitem)
        {
            var userValues = new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(voitem.SchSort1))
                userValues["Item Sort 1"] = voitem.SchSort1.Trim();

            if (!string.IsNullOrWhiteSpace(voitem.SchSort2))
                userValues["Item Sort 2"] = voitem.SchSort2.Trim();

            if (!string.IsNullOrWhiteSpace(voitem.SchSort3))
                userValues["Item Sort 3"] = voitem.SchSort3.Trim();

            if (!string.IsNullOrWhiteSpace(voitem.ItemGrouping))
                userValues["Item Grouping"] = voitem.ItemGrouping.Trim();

            return userValues;
        }

        private CostEstimateExportModel MapScheduleCostEstimate(VOScheduleItem voitem, IDictionary<string, Guid> resultStubResourceIdByName)
        {
            return _costEstimateMapper.MapScheduleCostEstimate(voitem.Djc, voitem.DjcMode, resultStubResourceIdByName);
        }

        /// <summary>
        /// Unknown states throw ArgumentException, which MapOverheadItem and MapDirectItem wrap as
        /// ImportException with the line number.
        /// </summary>
        static CostScheduleItemState GetState(int itemStat)
        {
            switch (itemStat)
            {
                case 0 : return CostScheduleItemState.Unfinished;
                case 1 : return CostScheduleItemState.Finished;
                case 2 : return CostScheduleItemState.Check;
                default : throw new ArgumentException($"Unknown item state '{itemStat}'");
            }
        }
    }
}
