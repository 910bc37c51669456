/*
 * Turns askdef calls found in cost estimate line formulas into question definitions. Lines are
 * visited in line-number order. The first askdef for a define name, compared without regard to
 * case, creates a definition and its formula becomes #name. Later askdefs for the same name are
 * rewritten to def(#name, default). Every matched line keeps its original formula text in Name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class QuestionDefineMapper : IQuestionDefineMapper
    {
        public QuestionDefineExportModel[] Map(CostEstimateExportModel costEstimate)
        {
            var parsedDefinitions = new Dictionary<string, QuestionDefineExportModel>();
            Func<int, string> makeMask = count => new string(Enumerable.Repeat('9', count).ToArray());

            foreach (var line in costEstimate.Lines.OrderBy(l => l.LineNumber))
            {
                if (line.Formula.IsNullOrWhiteSpace())
                {
                    continue;
                }

                // Captures the name, a numeric default, a description and the digit counts for the
                // whole and decimal parts, allowing trailing spaces or commas before the closing
                // bracket. Formulas that do not match are left unchanged.
                var match = Regex.Match(line.Formula, @"askdef\(#(?<defineName>[a-zA-Z0-9_]+)\s*,\s*(?<defaultValue>[0-9.]+)\s*,\s*(?<description>.+)\s*,\s*(?<wholeNumbers>\d+)\s*,\s*(?<decimalPlaces>\d+)[\s,]*\)");

                if (!match.Success)
                {
                    continue;
                }

                line.Name = line.Formula;
                var defineName = match.Groups["defineName"].Value;
                var defValue = Convert.ToDecimal(match.Groups["defaultValue"].Value, CultureInfo.InvariantCulture);

                if (parsedDefinitions.ContainsKey(defineName.ToUpper()))
                {
                    line.Formula = "def(#" + defineName + ", " + defValue.ToString(CultureInfo.InvariantCulture) + ")";
                    continue;
                }

                line.Formula = "#" + defineName;
                var wholeNumbers = Convert.ToInt32(match.Groups["wholeNumbers"].Value);
                var decimalPlaces = Convert.ToInt32(match.Groups["decimalPlaces"].Value);
                // Largest value for the digit counts: 3 whole digits and 2 places give "999.99",
                // so MaxValue is 999.99.
                var maxValueMask = makeMask(wholeNumbers) + "." + makeMask(decimalPlaces);

                var definition = new QuestionDefineExportModel
                {
                    OrderNumber = parsedDefinitions.Count + 1,
                    Name = defineName,
                    Question = match.Groups["description"].Value.Trim(new[] { '"' }),
                    DefaultValue = defValue,
                    DecimalPlaces = decimalPlaces,
                    MaxValue = Convert.ToDecimal(maxValueMask, CultureInfo.InvariantCulture)
                };

                parsedDefinitions.Add(defineName.ToUpper(), definition);
            }

            return parsedDefinitions.Values.ToArray();
        }
    }
}
