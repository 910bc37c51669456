/*
 * Runs real take-off calculations on small in-memory take-offs. Build wires the function provider,
 * the expression parser, the formula factory and the line calculator into a TakeOffCalculator,
 * together with a context holding the project variables and a list for project messages. Calculate
 * fills the result's line results and total. The tests then check formula values, define
 * references and the handling of a formula that does not parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Xunit;

namespace Calretec.ExpertEstimation.Tests
{
    /// <summary>
    /// A take-off is calculated line by line: each formula is parsed by the expression language,
    /// resolves defines from the project's variables and calls its functions.
    /// </summary>
    public class TakeOffCalculationTests
    {
        /// <summary>
        /// Every test gets a new calculator and context, so project messages and variables are not
        /// shared between tests.
        /// </summary>
        private static (TakeOffCalculator Calculator, TakeOffCalculationContext Context) Build(GlobalVariables globals)
        {
            // Functions are looked up in the assembly that holds FunctionProvider, which is where
            // calls such as RectArea are resolved.
            var functions = new FunctionProvider(new[] { new FunctionContainingAssembly(typeof(FunctionProvider).Assembly) });
            var formulaFactory = new FormulaFactory<TakeOffLineCalculationContext>(new ExpressionParser<TakeOffLineCalculationContext>(functions));
            // The calculator builds each line result through this factory, so the results are
            // instances of the test's LineResult class.
            var calculator = new TakeOffCalculator(new TakeOffLineCalculator(), formulaFactory, () => new LineResult());
            // The empty array means there are no earlier line results. The list passed last
            // collects any project messages the calculation raises.
            var context = new TakeOffCalculationContext(Guid.NewGuid(), "Set", new Variables(globals), new ITakeOffLineCalculationResult[0],
                ProjectMessageSource.TakeOff, new TakeOffLineFormulaExecutor(), new List<ProjectMessage>());
            return (calculator, context);
        }

        [Fact]
        public void FormulaWithDefineAndFunctionIsEvaluated()
        {
            var globals = new GlobalVariables();
            // The value is stored under the name WIDTH, which formulas refer to as #WIDTH.
            globals.SetValue("WIDTH", 2.5m, "Wall width");
            var (calculator, context) = Build(globals);
            // The expected total is RectArea(2.5, 4) + 1 = 10 + 1 = 11.
            var takeOff = new TakeOff(new Line(1, "RectArea(#WIDTH, 4) + 1"));
            var result = new TakeOffResult();

            calculator.Calculate(context, takeOff, result, new Dictionary<Guid, string>());

            var line = result.LineResults.Single();
            Assert.Null(line.FormulaError);
            Assert.Equal(11m, line.Total);
            Assert.Equal(11m, result.Total);
            // The line records each define it used, with the value that was read at calculation
            // time.
            Assert.Equal(2.5m, line.ReferencedDefines["WIDTH"].Value);
        }

        [Fact]
        public void MalformedFormulaGivesItsErrorAndAddsNothing()
        {
            var (calculator, context) = Build(new GlobalVariables());
            var takeOff = new TakeOff(new Line(1, "RectArea(2, "), new Line(2, "3"));
            var result = new TakeOffResult();

            calculator.Calculate(context, takeOff, result, new Dictionary<Guid, string>());

            // The bad line is still in the results, but it has an invalid compiled formula, no
            // total and an error text.
            var bad = result.LineResults.Single(l => l.LineNumber == 1);
            Assert.False(bad.CompiledFormula.IsValid);
            Assert.Null(bad.Total);
            Assert.False(string.IsNullOrEmpty(bad.FormulaError));
            // The parse failure is reported once in the context's message list.
            Assert.Single(context.ProjectMessages);
            // The take-off total is 3, so a failed line adds nothing and does not stop later lines
            // from adding theirs.
            Assert.Equal(3m, result.Total);
        }

        /// <summary>
        /// A minimal take-off that only hands over the lines it was built with, in the order given.
        /// </summary>
        private sealed class TakeOff : ITakeOff
        {
            public TakeOff(params ITakeOffLine[] lines) => Lines = lines;

            public IEnumerable<ITakeOffLine> Lines { get; }
        }

        /// <summary>
        /// A line carries only a number and a formula. The unit is fixed at m2, and there is no
        /// define, comment, formatting or attribute value.
        /// </summary>
        private sealed class Line : ITakeOffLine
        {
            public Line(int lineNumber, string formula)
            {
                LineNumber = lineNumber;
                Formula = formula;
            }

            public Guid Id { get; } = Guid.NewGuid();
            public int LineNumber { get; }
            public string Comment => null;
            public string Formula { get; }
            public string Define => null;
            public string Unit => "m2";
            public bool IsBold => false;
            public bool IsUnderlined => false;
            public bool IsItalics => false;
            public Color? Highlight => null;
            public IDictionary<Guid, decimal?> AttributeValues { get; } = new Dictionary<Guid, decimal?>();
        }

        /// <summary>
        /// Calculate fills LineResults and sets Total on this object.
        /// </summary>
        private sealed class TakeOffResult : ITakeOffCalculationResult
        {
            public Guid Id { get; } = Guid.NewGuid();
            public decimal Total { get; set; }
            public List<ITakeOffLineCalculationResult> LineResults { get; } = new List<ITakeOffLineCalculationResult>();
        }

        /// <summary>
        /// IsSummationLine comes from the compiled formula and is false while there is none.
        /// </summary>
        private sealed class LineResult : ITakeOffLineCalculationResult
        {
            public Guid Id { get; set; }
            public int LineNumber { get; set; }
            public IFormula<TakeOffLineCalculationContext> CompiledFormula { get; set; }
            public decimal? Total { get; set; }
            public IDictionary<string, decimal?> AttributeValues { get; set; }
            public bool IsSummationLine => CompiledFormula?.IsSummationFormula ?? false;
            public Dictionary<string, IReferenceDefine> ReferencedDefines { get; } = new Dictionary<string, IReferenceDefine>();
            public string FormulaError { get; set; }
            public string Unit { get; set; }
        }
    }
}
