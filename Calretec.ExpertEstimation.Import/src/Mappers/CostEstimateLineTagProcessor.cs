/*
 * Adds the smformula tag to a cost estimate line whose formula begins with round(, roundup(,
 * rounddn( or q( (any case), or with an opening parenthesis. The line is changed in place and the
 * same instance is returned.
 */
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class CostEstimateLineTagProcessor
    {
        private const string FunctionsRegex = @"^(round|roundup|rounddn|q)\(.+$";
        private const string FormulasRegex = @"^\(.+$";
        private const string SmFormulaTag = "smformula";

        public CostEstimateLineExportModel Process(CostEstimateLineExportModel line)
        {
            if (line.Formula.IsNullOrWhiteSpace())
            {
                return line;
            }

            if (Regex.IsMatch(line.Formula, FunctionsRegex, RegexOptions.IgnoreCase) ||
                Regex.IsMatch(line.Formula, FormulasRegex, RegexOptions.IgnoreCase))
            {
                if (line.Tags.IsNullOrWhiteSpace())
                {
                    line.Tags = SmFormulaTag;
                }
                else
                {
                    // Existing tags are kept, so "steel" becomes "steel, smformula".
                    line.Tags += ", " + SmFormulaTag;
                }
            }

            return line;
        }
    }
}
