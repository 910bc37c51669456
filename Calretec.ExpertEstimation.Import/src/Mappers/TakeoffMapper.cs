/*
 * Converts a takeoff text into takeoff lines. The parser turns the text into rows, each row
 * becomes one line, and its measurement columns become named attributes through MapAttributes and
 * MapMultiplier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class TakeoffMapper : ITakeoffMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public TakeoffMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public TakeOffExportModel Map(string takeoff)
        {
            // Rows with fewer than 10 fields are dropped. The rest use column 0 as line number, 1
            // comment, 2 sign, 3 to 5 length, width and height, 6 formula, 7 No., 8 define and 9
            // total.
            var lines = from row in _arrayParser(takeoff).Parse().Cast<object[]>()
                        where row.Length >= 10
                        let formula = ((string)row[6]).Trim()
                        select new
                        {
                            row, formula
                        } into a
                        select new TakeOffLineExportModel
                        {
                            // A fresh Guid is made for each line, so mapping the same text twice
                            // gives different Ids.
                            Id = Guid.NewGuid(),
                            LineNumber = Convert.ToInt32(a.row[0]),
                            Comment = ((string)a.row[1]).Trim(),
                            Define = ((string)a.row[8]).Trim().TrimStart('#'),
                            Formula = a.formula,
                            Attributes = MapAttributes(a.row, a.formula),
                            Total = (decimal)a.row[9]
                        };

            return new TakeOffExportModel
            {
                Lines = lines.ToArray()
            };
        }

        private static TakeOffLineAttributeExportModel[] MapAttributes(object[] row, string formula)
        {
            var attributes = new List<TakeOffLineAttributeExportModel>();
            // With treatZeroAsNull set, a zero value is stored as null rather than 0.
            Action<string, decimal, bool> addAttribute = (name, value, treatZeroAsNull) => attributes.Add(new TakeOffLineAttributeExportModel
            {
                TakeOffAttributeName = name,
                Value = treatZeroAsNull ? (value == 0 ? (decimal?)null : value) : value
            });
            // Only the first character of the sign column counts, and an empty string makes First
            // throw.
            var mult = MapMultiplier(((string)row[2]).First());
            var isNA = false;
            var length = (decimal)row[3];
            var width = (decimal)row[4];
            var height = (decimal)row[5];
            var no = (decimal)row[7];

            // All zero: set multiplier to zero and flag as n/a
            if (length == 0 && width == 0 && height == 0 && no == 0 && string.IsNullOrWhiteSpace(formula))
            {
                // A row whose measurements are all zero and whose formula is blank gets a null
                // Multiplier, e.g. sign '+', all zeros and a blank formula.
                mult = 0;
                isNA = true;
            }

            // Otherwise a zero multiplier, which comes from an unknown sign, stays 0, while zero
            // dimensions still become null.
            addAttribute("Multiplier", mult, isNA);
            addAttribute("Length", length, true);
            addAttribute("Width", width, true);
            addAttribute("Height", height, true);
            addAttribute("No.", no, true);
            return attributes.ToArray();
        }

        private static decimal MapMultiplier(char multiplier)
        {
            switch (multiplier)
            {
                case '+': return 1M;
                case '-': return -1M;
                default: return 0M;
            }
        }
    }
}
