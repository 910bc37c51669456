/*
 * Builds a plant resource calculation template from a flat array of 69 values. The result is a
 * fixed sheet of 60 numbered lines: inputs are taken from array slots, and the calculation lines
 * refer to earlier lines by number in "#LT" formulas. The template also gets a one-entry
 * "Ordinary" calendar and a matching penalty rate list. The string overload parses its text with
 * the injected factory and then delegates to the array overload. An array of the wrong length
 * gives null rather than an exception.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    [ResourceTemplateMapper(ResourceType.Plant)]
    public class PlantResourceTemplateMapper : IResourceTemplateMapper
    {
        /// <summary>
        /// Only slots 1–68 are read and slot 0 is ignored, but the count must match exactly.
        /// </summary>
        private const int RequiredRowCount = 69;
        private readonly Func<string, IArrayParser> _arrayParser;

        public PlantResourceTemplateMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public ResourceCalculationTemplateExportModel Map(string resourceName, string resCalc)
        {
            // Parses with the injected factory and then delegates, so this overload also returns
            // null when the parsed count is wrong.
            return Map(resourceName, _arrayParser(resCalc).Parse());
        }


        public ResourceCalculationTemplateExportModel Map(string resourceName, object[] rows)
        {
            // A wrong count returns null, so callers must allow for a missing template. Even with
            // the right count, a slot holding an unexpected type throws InvalidCastException from
            // the accessors below.
            if (rows.Count() != RequiredRowCount)
            {
                return null;
            }

            var sheet = new ResourceCalculationSheetExportModel();

            // Slots are cast directly: strings for cost descriptions, decimals for stored values,
            // and decimals rendered with "G14" (at most 14 significant digits) where a value is
            // embedded in formula text.
            Func<int, string> rowString = index => (string) rows[index];
            Func<int, decimal> rowDecimal = index => (decimal) rows[index];
            Func<int, string> rowFormattedDecimal = index => ((decimal) rows[index]).ToString("G14");

            sheet.Lines.Add(CreateLine(1, "Resource Base Rate", null, 1.0M));
            sheet.Lines.Add(CreateLine(2));
            sheet.Lines.Add(CreateLine(3, "---OWNERSHIP---"));
            sheet.Lines.Add(CreateLine(4, "RETENTION"));
            sheet.Lines.Add(CreateLine(5, "Retention period (years)", rowFormattedDecimal(1)));
            sheet.Lines.Add(CreateLine(6, "Usage rate per year", rowFormattedDecimal(2)));
            sheet.Lines.Add(CreateLine(7));
            sheet.Lines.Add(CreateLine(8, "CAPITAL RECOVERY"));
            sheet.Lines.Add(CreateLine(9, "Less consumables", null, rowDecimal(3)));
            sheet.Lines.Add(CreateLine(10, "Residual value as percentage", rowFormattedDecimal(4)));
            sheet.Lines.Add(CreateLine(11, "Residual value as value", null, rowDecimal(5)));
            sheet.Lines.Add(CreateLine(12));
            sheet.Lines.Add(CreateLine(13, "FINANCE"));
            sheet.Lines.Add(CreateLine(14, "Simple interest rate", rowFormattedDecimal(6)));
            sheet.Lines.Add(CreateLine(15));
            sheet.Lines.Add(CreateLine(16, "INSURANCE"));
            sheet.Lines.Add(CreateLine(17, "Insurance as percent", rowFormattedDecimal(7)));
            sheet.Lines.Add(CreateLine(18, "Insurance as yearly premium", null, rowDecimal(8)));
            sheet.Lines.Add(CreateLine(19));
            sheet.Lines.Add(CreateLine(20, "EXTRA OWING COSTS"));
            // Each cost line is written as a product formula of three stored values; each value
            // uses the same G14 formatting, so the formula keeps the stored precision.
            sheet.Lines.Add(CreateLine(21, rowString(9),
                $"{rowFormattedDecimal(10)} * {rowFormattedDecimal(11)} * {rowFormattedDecimal(12)}"));
            sheet.Lines.Add(CreateLine(22, rowString(13),
                $"{rowFormattedDecimal(14)} * {rowFormattedDecimal(15)} * {rowFormattedDecimal(16)}"));
            sheet.Lines.Add(CreateLine(23, rowString(17),
                $"{rowFormattedDecimal(18)} * {rowFormattedDecimal(19)} * {rowFormattedDecimal(20)}"));
            sheet.Lines.Add(CreateLine(24, rowString(21),
                $"{rowFormattedDecimal(22)} * {rowFormattedDecimal(23)} * {rowFormattedDecimal(24)}"));
            sheet.Lines.Add(CreateLine(25));
            sheet.Lines.Add(CreateLine(26, "---OPERATING---"));
            sheet.Lines.Add(CreateLine(27, "Fuel",
                $"{rowFormattedDecimal(25)} * {rowFormattedDecimal(26)} * {rowFormattedDecimal(27)}"));
            sheet.Lines.Add(CreateLine(28));
            sheet.Lines.Add(CreateLine(29, "OILS, FILTERS, GREASES"));
            sheet.Lines.Add(CreateLine(30, rowString(28),
                $"{rowFormattedDecimal(29)} * {rowFormattedDecimal(30)} * {rowFormattedDecimal(31)}"));
            sheet.Lines.Add(CreateLine(31, rowString(32),
                $"{rowFormattedDecimal(33)} * {rowFormattedDecimal(34)} * {rowFormattedDecimal(35)}"));
            sheet.Lines.Add(CreateLine(32, rowString(36),
                $"{rowFormattedDecimal(37)} * {rowFormattedDecimal(38)} * {rowFormattedDecimal(39)}"));
            sheet.Lines.Add(CreateLine(33, rowString(40),
                $"{rowFormattedDecimal(41)} * {rowFormattedDecimal(42)} * {rowFormattedDecimal(43)}"));
            sheet.Lines.Add(CreateLine(34, rowString(44),
                $"{rowFormattedDecimal(45)} * {rowFormattedDecimal(46)} * {rowFormattedDecimal(47)}"));
            sheet.Lines.Add(CreateLine(35));
            sheet.Lines.Add(CreateLine(36, "Tyres, Undercarriage",
                $"{rowFormattedDecimal(48)} * {rowFormattedDecimal(49)} * {rowFormattedDecimal(50)}"));
            sheet.Lines.Add(CreateLine(37, "Reserves",
                $"{rowFormattedDecimal(51)} * {rowFormattedDecimal(52)} * {rowFormattedDecimal(53)}"));
            sheet.Lines.Add(CreateLine(38, "GET's",
                $"{rowFormattedDecimal(54)} * {rowFormattedDecimal(55)} * {rowFormattedDecimal(56)}"));
            sheet.Lines.Add(CreateLine(39, "Operator",
                $"{rowFormattedDecimal(57)} * {rowFormattedDecimal(58)} * {rowFormattedDecimal(59)}"));
            sheet.Lines.Add(CreateLine(40));
            sheet.Lines.Add(CreateLine(41, "OTHER OPERATING COSTS"));
            sheet.Lines.Add(CreateLine(42, rowString(60),
                $"{rowFormattedDecimal(61)} * {rowFormattedDecimal(62)} * {rowFormattedDecimal(63)}"));
            sheet.Lines.Add(CreateLine(43, rowString(64),
                $"{rowFormattedDecimal(65)} * {rowFormattedDecimal(66)} * {rowFormattedDecimal(67)}"));
            sheet.Lines.Add(CreateLine(44));
            sheet.Lines.Add(CreateLine(45, "Rounding Amount", rowFormattedDecimal(68)));
            sheet.Lines.Add(CreateLine(46));
            sheet.Lines.Add(CreateLine(47, "---CALCULATIONS---"));
            sheet.Lines.Add(CreateLine(48, "TOTAL LIFE USAGE", "#LT5 * #LT6"));
            sheet.Lines.Add(CreateLine(49, "TOTAL ADJUSTED DELIVERY PRICE", "#LT1 - #LT9"));
            sheet.Lines.Add(CreateLine(50, "RESIDUAL VALUE PERCENTAGE", "#LT49 * (#LT10 / 100)"));
            sheet.Lines.Add(CreateLine(51, "TOTAL DEPRECIATION REQUIRED", "#LT49 - #LT50 - #LT11"));
            sheet.Lines.Add(CreateLine(52, "COST PER HOUR", "#LT51 / #LT48"));
            sheet.Lines.Add(CreateLine(53, "FINANCE INTEREST COST PER HOUR",
                "(((#LT51 / 2) + #LT50 + #LT11)) * (#LT14 / 100) / #LT6"));
            sheet.Lines.Add(CreateLine(54, "INSURANCE INTEREST COST PER HOUR",
                "((((#LT51 / 2) + #LT50 + #LT11)) * (#LT17 / 100) / #LT6) + (#LT18 / #LT6)"));
            // Sums only the four extra owning cost lines, 21 to 24.
            sheet.Lines.Add(CreateLine(55, "TOTAL EXTRA OWING COSTS", "Sum(21:24)"));
            sheet.Lines.Add(CreateLine(56));
            sheet.Lines.Add(CreateLine(57, "OWNERSHIP COSTS", "#LT52 + #LT53 + #LT54 + #LT55"));
            sheet.Lines.Add(CreateLine(58, "OPERATING COSTS", "Sum(27:45)"));
            sheet.Lines.Add(CreateLine(59));
            sheet.Lines.Add(CreateLine(60, "CALCULATED RATE", "#LT57 + #LT58"));

            // The template name is the resource name followed by " - Plant Template".
            return new ResourceCalculationTemplateExportModel
            {
                Name = $"{resourceName} - Plant Template",
                CalculationSheet = sheet,
                TemplateCalendar = CreateTemplateCalendar(),
                ClassificationList = CreatePenaltyRateClassifications()
            };
        }

        /// <summary>
        /// A single calendar line, numbered 1, with the "Ordinary" classification at value 0.
        /// </summary>
        private static TemplateCalendarExportModel CreateTemplateCalendar()
        {
            var model = new TemplateCalendarExportModel();
            model.Lines.Add(new TemplateCalendarLineExportModel
            {
                LineNumber = 1,
                ClassificationValues = new[]
                {
                    new TemplateCalendarLineClassificationExportModel
                    {
                        ClassificationName = "Ordinary",
                        Value = 0.0M
                    }
                }
            });

            return model;
        }

        /// <summary>
        /// A single "Ordinary" classification with factor 0, using the same name as the calendar
        /// classification.
        /// </summary>
        private static PenaltyRateClassificationListExportModel CreatePenaltyRateClassifications()
        {
            var model = new PenaltyRateClassificationListExportModel();
            model.Classifications = new[]
            {
                new PenaltyRateClassificationExportModel
                {
                    Name = "Ordinary",
                    Description = "Ordinary Time",
                    Factor = 0.0M
                }
            };

            return model;
        }

        /// <summary>
        /// Called with only a number, this gives a blank spacer line. With a description only, it
        /// gives a heading.
        /// </summary>
        private static ResourceCalculationSheetLineExportModel CreateLine(int lineNumber, string description = null,
            string formula = null, decimal? value = null)
        {
            return new ResourceCalculationSheetLineExportModel
            {
                LineNumber = lineNumber,
                Description = description,
                Formula = formula,
                Value = value
            };
        }
    }
}
