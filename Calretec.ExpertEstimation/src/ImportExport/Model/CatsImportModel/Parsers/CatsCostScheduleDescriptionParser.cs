/*
 * Performs the same split as the cost-estimate parser, then passes the extracted formula through
 * CatsCostScheduleItemFormulaTranslator.
 */
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel.Parsers
{
	public static class CatsCostScheduleDescriptionParser
	{
		private static readonly Regex _formulaRegex = new Regex(@"^\.?=(.*?\((?>[^()]+|\((?<Depth>)|\)(?<-Depth>))*(?(Depth)(?!))\))(.*)", RegexOptions.Compiled);

		public static DescriptionParserResult ParseDescription(string description)
		{
			if (description == null)
				return new DescriptionParserResult(string.Empty, string.Empty);

			var match = _formulaRegex.Match(description);
			var formula = match.Groups[1].Value;

			// Groups[1] is empty when the match fails, so translation runs only on a found
			// formula. Example: "=SUM(a) x" gives formula "st(a)" and description "x".
			if (!string.IsNullOrWhiteSpace(formula))
			{
				formula = CatsCostScheduleItemFormulaTranslator.TranslateAll(formula.Trim());
			}

			if (match.Success)
			{
				return new DescriptionParserResult(match.Groups[2].Value.Trim(), formula);
			}

			return new DescriptionParserResult(description, string.Empty);
		}
	}
}
