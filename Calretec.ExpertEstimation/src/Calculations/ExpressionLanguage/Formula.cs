using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    /// <summary>
    /// A parsed and compiled formula. A formula whose parse or compile failed carries the exception
    /// in <see cref="CalculationError"/> and is not valid. The kind flags are read from the
    /// metadata of the functions the formula calls.
    /// </summary>
    public class Formula<T> : IFormula<T> where T : ICalculationContext
    {
        private List<Range<int>> _referencedLineNumbers;

        public Formula(string text, AstRoot<T> ast, Expression<Action<T>> expression, Action<T> compiled, Exception calculationError)
        {
            Text = text;
            Ast = ast;
            Expression = expression;
            Compiled = compiled;
            CalculationError = calculationError;

            var nodes = ast?.EnumerateTree().ToArray() ?? new Node[0];
            var functions = nodes.OfType<FunctionNode<T>>().Select(f => f.FunctionMetadata).Where(m => m != null).ToArray();

            Outputs = functions.Aggregate(FunctionOutputs.None, (outputs, f) => outputs | f.Outputs);
            MutuallyExclusiveWithResource = functions.Any(f => f.MutuallyExclusiveWithResource);
            ExcludesLineFromOtherFormulas = functions.Any(f => f.ExcludesLineFromOtherFormulas);
            IsSummationFormula = functions.Any(f => f.IsSummationFunction);
            IsDefineFormula = functions.Any(f => f.IsDefineFunction);
            IsResourceUsageFormula = functions.Any(f => f.IsResourceUsageFunction);
            IsRelativeSummationFormula = functions.Any(f => f.IsRelativeSummationFunction);
            IsVariableFormula = nodes.Any(n => n is VariableNode || n is InterpolatedVariableNode<T>);
            IsLineReferencingVariableFormula = nodes.Any(n => (n as VariableNode)?.LineReference != null
                                                              || (n as InterpolatedVariableNode<T>)?.NodeTwoLineReference != null);

            _referencedLineNumbers = nodes.OfType<LineReferenceNode>()
                .Select(n => new Range<int>(n.Start, n.End ?? n.Start))
                .Distinct()
                .ToList();
        }

        public string Text { get; }

        /// <summary>
        /// The parsed tree; null when the text could not be parsed.
        /// </summary>
        public AstRoot<T> Ast { get; }

        public Expression<Action<T>> Expression { get; }

        public Action<T> Compiled { get; }

        public Exception CalculationError { get; }

        public bool IsValid => CalculationError == null && Compiled != null;

        public FunctionOutputs Outputs { get; }

        public bool MutuallyExclusiveWithResource { get; }

        public bool ExcludesLineFromOtherFormulas { get; }

        public bool IsSummationFormula { get; }

        public bool IsDefineFormula { get; }

        public bool IsResourceUsageFormula { get; }

        public bool IsRelativeSummationFormula { get; }

        /// <summary>
        /// True when the formula reads a variable; such formulas keep per-use state and are cloned
        /// out of the cache.
        /// </summary>
        public bool IsVariableFormula { get; }

        /// <summary>
        /// True when a variable of the formula refers to another line (e.g. #LQ3).
        /// </summary>
        public bool IsLineReferencingVariableFormula { get; }

        public IReadOnlyList<Range<int>> ReferencedLineNumbers => _referencedLineNumbers;

        public bool References(int lineNumber)
        {
            return _referencedLineNumbers.Any(r => r.Start <= lineNumber && lineNumber <= r.End);
        }

        public bool HasExistingLineReference(Range<int> lineReference)
        {
            return _referencedLineNumbers.Contains(lineReference);
        }

        public void SetReferencedLineNumbers(List<Range<int>> referencedLineNumbers)
        {
            _referencedLineNumbers = referencedLineNumbers ?? new List<Range<int>>();
        }

        /// <summary>
        /// Offers each node of a copy of the tree to <paramref name="transform"/>, which may change
        /// it in place, and returns the copy as text. A formula that did not parse comes back
        /// unchanged.
        /// </summary>
        public string Transform(Func<Node, bool> transform)
        {
            if (Ast == null)
            {
                return Text;
            }

            var copy = Ast.Clone();
            foreach (var node in copy.EnumerateTree().ToList())
            {
                transform(node);
            }

            return copy.ToText();
        }

        /// <summary>
        /// A copy with its own tree and compiled delegate, so per-use state is not shared with the
        /// cached formula.
        /// </summary>
        public Formula<T> Clone()
        {
            if (Ast == null)
            {
                return new Formula<T>(Text, null, Expression, Compiled, CalculationError);
            }

            var ast = Ast.Clone();
            var expression = ast.GetExpression();
            var clone = new Formula<T>(Text, ast, expression, expression.Compile(), CalculationError);
            clone._referencedLineNumbers = _referencedLineNumbers.ToList();
            return clone;
        }

        public override string ToString() => Text;
    }
}
