/*
 * Splits a leading "=..." formula off an item description and rewrites it through a chain of regex
 * translators. DescriptionParser finds the formula and passes it to
 * FormulaTranslator.TranslateAll. TranslateAll finds every public static Func<string, string>
 * field by reflection and applies each one to the previous one's output.
 */
using Autofac;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public static class DescriptionParser
    {
        /// <summary>
        /// Group 1 holds the text after "=" through the first "(" and its balanced body; Depth is
        /// pushed on "(" and popped on ")", and (?(Depth)(?!)) fails if any stay open. Group 2
        /// holds the rest, so "=if(a=(b)) Walls" gives "if(a=(b))" and " Walls".
        /// </summary>
        private static readonly Regex _formulaRegex =
            new Regex(@"^=(.*?\((?>[^()]+|\((?<Depth>)|\)(?<-Depth>))*(?(Depth)(?!))\))(.*)",
                RegexOptions.Compiled);

        public class Result
        {
            public string Description { get; private set; }

            public string Formula { get; private set; }

            public Result(string description, string formula)
            {
                Description = description;
                Formula = formula;
            }
        }

        /// <summary>
        /// With no match, group 1 is empty, so translation is skipped and the whole description
        /// returns with an empty formula. For example, "=sm(1..5) Total" yields description "Total"
        /// and formula "sum(1..5)".
        /// </summary>
        public static Result ParseDescription(
            string description, 
            bool translate = true)
        {
            var formulaMatch = _formulaRegex.Match(description);
            var formula = formulaMatch.Groups[1].Value;

            if (translate && !string.IsNullOrWhiteSpace(formula))
                formula = FormulaTranslator.TranslateAll(formula.Trim());

            if (formulaMatch.Success) return new Result(formulaMatch.Groups[2].Value.Trim(), formula);

            return new Result(description, string.Empty);
        }
    }

    public class FormulaTranslator
    {
        public const string SmFormula = @"smformula\((?<lines>.+)\)";

        /// <summary>
        /// The type filter leaves out the SmFormula string constant; translators run in the order
        /// reflection returns the fields.
        /// </summary>
        public static string TranslateAll(string formula)
        {
            return typeof(FormulaTranslator)
                   .GetFields(BindingFlags.Public | BindingFlags.Static)
                   .Where(f => f.FieldType.IsAssignableTo<System.Func<string, string>>())
                   .Select(p => (System.Func<string, string>) p.GetValue(null))
                   .ToArray()
                   .Aggregate(formula, (current, translator) => translator(current));
        }
        /// <summary>
        /// Turns "()" at the start or after whitespace, plus its trailing whitespace, into "(0)".
        /// </summary>
        public static System.Func<string, string> TranslateInvalidEmptyFormula = formula =>
            Replace(formula, @"(?<=^|\s)\(\s*\)\s*", "(0)");

        /// <summary>
        /// Doubles only a lone "=", so "a=b" becomes "a==b" while "==", "&lt;=" and "&gt;=" stay as
        /// they are.
        /// </summary>
        public static System.Func<string, string> EqualityOperator = formula =>
            Replace(formula, @"(?<![=<>])=(?![=<>])", "==");

        /// <summary>
        /// Replaces only when "if (" appears earlier on the same line: "if(a .and. b)" becomes
        /// "if(a &amp;&amp; b)".
        /// </summary>
        public static System.Func<string, string> AndOperator = formula =>
            Replace(formula, @"(?<=if\s*\(.*)\.and\.", "&&");

        public static System.Func<string, string> OrOperator = formula =>
            Replace(formula, @"(?<=if\s*\(.*)\.or\.", "||");

        /// <summary>
        /// The new "smq(" is left alone by SmFunction, because "sm" there is followed by "q", not
        /// "(".
        /// </summary>
        public static System.Func<string, string> SumqFunction = formula =>
            RenameFunction(formula, "sumq", "smq");

        public static System.Func<string, string> SmFunction = formula =>
            RenameFunction(formula, "sm", "sum");

        /// <summary>
        /// Moves the resource letter into the argument list, e.g. "%L(a+b)" becomes "%(a+b, L)".
        /// The body runs to the matching ")" of the call.
        /// </summary>
        public static System.Func<string, string> ResourcePercentFunctions = formula => 
            Replace(formula, @"%(?<resourceType>[LMPSlmps]{1})\((?<body>(?>[^()]+|\((?<d>)|\)(?<-d>))+(?(d)(?!)))\)", "%(${body}, ${resourceType})");

        /// <summary>
        /// Quotes the last argument, so "smres(1..5, L)" becomes smres(1..5, "L"). The lazy body
        /// keeps earlier commas, and the resource can't hold parentheses or commas.
        /// </summary>
        public static System.Func<string, string> SmResFunctions = formula => 
            Replace(formula, @"(?<function>smres|smresunit)\((?<body>(?>[^(),]+|,|\((?<d>)|\)(?<-d>))+?(?(d)(?!)))\,\s*(?<resource>[^(),]+?)\s*\)", "${function}(${body}, \"${resource}\")");
        
        public static System.Func<string, string> RtResFunctions = formula =>
            Replace(formula, @"(?<function>rtres|rtresunit)\((?<lines>(?>[^(),]+|,|\((?<d>)|\)(?<-d>))+?(?(d)(?!)))\,\s*(?<resource>[^(),]+?)\s*\,(?<qty>\s*\d+)\)", "${function}(${lines}, \"${resource}\",${qty})");

        /// <summary>
        /// The argument runs only to the first ")", so nested calls aren't supported;
        /// "sumitemgroup( A )" becomes sumuserdef("ItemGrouping","A").
        /// </summary>
        public static System.Func<string, string> SumItemGroupFunctions = formula =>
            Replace(formula, @"sumitemgroup\(\s*([^)]*?)\s*\)", @"sumuserdef(""ItemGrouping"",""$1"")");

        public static System.Func<string, string> EmptySumItemGroupFunctions = formula =>
            Replace(formula, @"sumitemgroup\(\s*\)", @"sumuserdef(""ItemGrouping"","""")");

        /// <summary>
        /// Here $1 is the unnamed group, because .NET numbers unnamed groups before named ones;
        /// "sumitemsort2(x)" becomes sumuserdef("ItemSort2","x").
        /// </summary>
        public static System.Func<string, string> SumItemSortFunctions = formula =>
            Replace(formula, @"sumitemsort(?<number>1|2|3)\(\s*([^)]*?)\s*\)", @"sumuserdef(""ItemSort${number}"",""$1"")");

        public static System.Func<string, string> EmptySumItemSortFunctions = formula =>
            Replace(formula, @"sumitemsort(?<number>1|2|3)\(\s*\)", @"sumuserdef(""ItemSort${number}"","""")");

        public static System.Func<string, string> SmTagFunctions = formula =>
            Replace(formula, @"smtag\((?<lines>(?>[^(),]+|,|\((?<d>)|\)(?<-d>))+?(?(d)(?!)))\,\s*(?<tag>[^(),]+?)\s*\)", @"smtag(${lines}, ""${tag}"")");

        public static System.Func<string, string> SmFormulaFunctions = formula =>
            Replace(formula, @"smformula\((?<lines>(?>[^()]+|\((?<d>)|\)(?<-d>))+(?(d)(?!)))\)", @"smqtag(${lines}, ""smformula"")");

        private static string RenameFunction(string formula, string oldFunctionName, string newFunctionName)
        {
            // The lookahead keeps the "(" and allows spaces before it, and matching ignores case,
            // so "SM (" is renamed too.
            return Replace(formula, $"{oldFunctionName}(?=\\s*\\()", newFunctionName);
        }

        private static string Replace(string value, string pattern, string replacement, bool escape = false)
        {
            return Regex.Replace(value,
                escape ? Regex.Escape(pattern) : pattern,
                replacement,
                RegexOptions.IgnoreCase);
        }
    }
}
