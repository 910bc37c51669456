using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class SpreadOptionsMapper : ISpreadOptionsMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public SpreadOptionsMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public SpreadOptionsExportModel Map(Model.ISpreadOptions spreadOptions)
        {
            var spr = spreadOptions.SprdInfo;
            // An empty or whitespace spread record yields no spread options at all, not a model
            // with defaults.
            if (string.IsNullOrWhiteSpace(spr)) return null;

            // Parsed fields are read by fixed position and cast directly, so a record shorter than
            // 13 entries or with unexpected field types throws rather than falling back.
            var parts = _arrayParser(spr).Parse();
            var round = (decimal)parts[7];
            var isAlwaysRoundupSellRates = false;
            // Older records may stop at 16 fields; the round-up flag then defaults to false.
            if (parts.Length >= 17)
                isAlwaysRoundupSellRates = (bool)parts[16];

            var receiveNormalSpread = (bool)parts[11];     //if true then (Allocations Receive Normal Spread)
            var beforeMarginSpread = (bool)parts[12];      //if true then (Allocations Before Margin Spread)      

            return new SpreadOptionsExportModel
            {
                AlwaysRoundupSellRates = isAlwaysRoundupSellRates,

                AllocationsReceiveNormalSpread = receiveNormalSpread,
                AllocationsBeforeMarginSpread = beforeMarginSpread,

                SellTotalRoundToDecimalPlaces = (int)round,
                MiscloseThreshold = 1.0M,//no support in EE4

                RoundingBrackets = new[]
                {
                    new SpreadRoundingBracketExportModel
                    {
                        // The first two brackets take their upper bounds from fields 14 and 15
                        // when present, else 5 and 25; the last bracket is open-ended at
                        // int.MaxValue.
                        RoundToDecimalPlaces = (int)(decimal)parts[4],
                        ValueUpTo = DetermineValueUpTo(parts, 14, 5)
                    },
                    new SpreadRoundingBracketExportModel
                    {
                        RoundToDecimalPlaces = (int)(decimal)parts[5],
                        ValueUpTo = DetermineValueUpTo(parts, 15, 25)
                    },
                    new SpreadRoundingBracketExportModel
                    {
                        RoundToDecimalPlaces = (int) (decimal)parts[6],
                        ValueUpTo = int.MaxValue
                    }
                },
                SpreadCalculationType = ((string)parts[10] == "R") ? SpreadCalculationType.ResourceTypeContent : SpreadCalculationType.ItemValue,
                CalculateResourceSellRateType = spreadOptions.ResSell switch
                {
                    "N" => CalculateResourceSellRateMode.IgnoreSellRates,
                    "P" => CalculateResourceSellRateMode.SellRatesOnResources,
                    // "Even if there is an Allowance or a Margin, do not convert these expert Variable Bases into Fixed Bases. " is "P" and "Ignore any spreads as a Variable Base." is "E", so convert this icon into Variable.
                    // Allowance or a Margin in CALRETEC side as Fixed.
                    "E" => CalculateResourceSellRateMode.SellRatesOnResources,
                    _ => CalculateResourceSellRateMode.IgnoreSellRates
                }
            };
        }

        /// <summary>
        /// Returns the default when the record is too short to hold the field, so shorter records
        /// still map.
        /// </summary>
        private int DetermineValueUpTo(object[] record, int fieldIndex, int defaultValue)
        {
            if (fieldIndex >= record.Length) return defaultValue;

            return (int)(decimal)record[fieldIndex];
        }
    }
}
