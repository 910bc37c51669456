/*
 * Rewrites function names in imported formulas. Each public static Func<string, string> field is
 * one rewrite step, and TranslateAll chains them together.
 */
using Autofac;
using System.Linq;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel.Parsers
{
	public class CatsCostScheduleItemFormulaTranslator
	{
		/// <summary>
		/// Renames sum to st, ignoring case, wherever it is followed by optional spaces and '('.
		/// </summary>
		public static System.Func<string, string> SmFunction = (formula) => RenameFunction(formula, "sum", "st");

		/// <summary>
		/// Finds all static fields that can cast to Func{string, string} on this class, for use in the Translator to coalesce them all together.
		/// </summary>
		public static string TranslateAll(string formula)
		{
			// Reflection runs on every call, so a newly added public static Func field is picked
			// up with no other change; IsAssignableTo comes from Autofac. Each step receives the
			// previous step's output.
			var translators = typeof(CatsCostScheduleItemFormulaTranslator)
				.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
				.Where(f => f.FieldType.IsAssignableTo<System.Func<string, string>>())
				.Select(p => (System.Func<string, string>)p.GetValue(null))
				.ToArray();

			return translators.Aggregate(formula, (current, translator) => translator(current));
		}

		private static string RenameFunction(string formula, string oldFunctionName, string newFunctionName)
		{
			return Replace(formula, oldFunctionName + @"(?=\s*\()", newFunctionName);
		}

		/// <summary>
		/// With escape set to true, the pattern is matched literally; matching always ignores case.
		/// </summary>
		private static string Replace(string value, string pattern, string replacement, bool escape = false)
		{
			return Regex.Replace(
				value,
				escape ? Regex.Escape(pattern) : pattern,
				replacement,
				RegexOptions.IgnoreCase
			);
		}
	}
}
