/*
 * Reads a nomination string, splits it into fields with a parser from the injected factory, and
 * writes at most one nomination outcome onto a cost schedule item. A provisional unit is checked
 * first. Then fields 0, 1 and 2 are checked for a non-zero percentage, rate or total. Then the
 * mark-up mode is checked, and last a formula in field 3, which only adds a warning. Any failure
 * is rethrown as an ImportException carrying the line number and the raw string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class NominateMapper : INominateMapper
    {
        /// <summary>
        /// Builds a parser for a given nomination string; Map asks it for a new parser on each
        /// call.
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;

        /// <summary>
        /// Compared against the upper-cased item unit, so "ps" or "Psum" also count as provisional.
        /// </summary>
        private readonly IList<string> _provisionalUnitNames = new List<string>
        {
            "PROV",
            "PC",
            "PS",
            "PSUM"
        };

        public NominateMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        /// <summary>
        /// Sets at most one nomination kind on the item, checking the parsed fields in order; the
        /// first non-zero field wins.
        /// </summary>
        public void Map(string nominate, int markUpMode, ImportResult result, CostScheduleItemExportModel item,
            bool isDirect)
        {

            try
            {
                // An empty nomination string or one with fewer than three fields leaves the item
                // unchanged.
                if (string.IsNullOrEmpty(nominate))
                {
                    return;
                }

                // Fields come back as objects and each is converted with AsDecimal, so a null or
                // non-numeric field throws and is wrapped by the catch below.
                var parsed = _arrayParser(nominate).Parse();

                // Fields 0 to 2 are read without further checks below, so this guard keeps them in
                // range.
                if (parsed.Count() < 3)
                {
                    return;
                }

                // Provisional units take priority over any nomination value: the unit is cleared
                // and field 2 becomes the provisional sum.
                if (!string.IsNullOrEmpty(item.Unit) &&
                    _provisionalUnitNames.Contains(item.Unit.ToUpper()))
                {
                    var provisionalAmount = parsed[2].AsDecimal();

                    item.Unit = string.Empty;
                    item.ItemState = CostScheduleItemState.Provisional;
                    item.ProvisionalSum = provisionalAmount;
                }
                else if (parsed[0].AsDecimal() != decimal.Zero)
                {
                    item.NominationType = NominationType.Percentage;
                    // Field 0 is a whole-number percentage stored as a fraction, so 15 becomes
                    // 0.15.
                    item.NominationValue = parsed[0].AsDecimal() / 100;
                }
                else if (parsed[1].AsDecimal() != decimal.Zero)
                {
                    item.NominationType = NominationType.Rate;
                    item.NominationValue = parsed[1].AsDecimal();
                }
                else if (parsed[2].AsDecimal() != decimal.Zero)
                {
                    item.NominationType = NominationType.Total;
                    item.NominationValue = parsed[2].AsDecimal();
                }
                else if (markUpMode == 3) //provisional
                {
                    // Only the type is set here; NominationValue keeps whatever it already held,
                    // unlike mode 4 below, which zeroes it.
                    item.NominationType = NominationType.EstimatedCost;
                }
                else if (markUpMode == 4) //included
                {
                    item.NominationType = NominationType.ZeroSell;
                    item.NominationValue = 0;
                }
                else if (parsed.Length > 3 && !string.IsNullOrEmpty((string) parsed[3]))
                {
                    // The formula itself is dropped; the item keeps no nomination and the import
                    // continues with this warning.
                    result.Warnings.Add(
                        "The {0} Cost Schedule Line {1} contains a Nomination Formula, which is not supported in this version. The nomination has been removed from this line.".FormatWith(
                            isDirect ? "Direct" : "Overhead", item.LineNumber));
                }
            }
            catch (Exception x)
            {
                // The original exception stays as the inner exception, so the cause is kept while
                // the message names the line and the raw text.
                throw new ImportException("Error importing the nominations for line {0} ({1})".FormatWith(item.LineNumber, nominate), x);
            }
        }
    }
}
