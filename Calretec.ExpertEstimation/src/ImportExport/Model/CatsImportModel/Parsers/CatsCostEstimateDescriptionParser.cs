/*
 * Splits an item description into a leading formula and the text that follows it.
 */
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel.Parsers
{
	public static class CatsCostEstimateDescriptionParser
	{
		/// <summary>
		/// Matches an optional dot and '=', then group 1: text up to the first '(' and its balanced
		/// closing ')', with balancing groups tracking the nesting. Group 2 is the rest. Example:
		/// ".=sum(a(b)) rest" gives formula "sum(a(b))" and description "rest".
		/// </summary>
		private static readonly Regex _formulaRegex = new Regex(@"^\.?=(.*?\((?>[^()]+|\((?<Depth>)|\)(?<-Depth>))*(?(Depth)(?!))\))(.*)", RegexOptions.Compiled);

		public static DescriptionParserResult ParseDescription(string description)
		{
			if (description == null)
				return new DescriptionParserResult(string.Empty, string.Empty);

			var match = _formulaRegex.Match(description);
			var formula = match.Groups[1].Value;

			if (match.Success)
			{
				return new DescriptionParserResult(match.Groups[2].Value.Trim(), formula.Trim());
			}

			return new DescriptionParserResult(description, string.Empty);
		}
	}
}
