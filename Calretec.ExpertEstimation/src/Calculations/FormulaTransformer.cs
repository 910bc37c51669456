/*
 * Rewrites formula text after edits to the surrounding lines or to define names. Each public
 * method parses the formula through the injected factory, always passing true as the second
 * argument. It hands a per-node callback to the parsed formula's Transform and returns the text
 * that Transform produces. The line callbacks renumber the Start and End of LineReferenceNode in
 * place and report whether they changed anything. The define callbacks rename VariableNode names
 * and walk child nodes themselves, while ReplaceLocalDefineValue edits the value argument of a
 * Define or def call directly and re-renders the syntax tree.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Ast;

namespace Calretec.ExpertEstimation.Calculations
{
    public class FormulaTransformer<T> : IFormulaTransformer<T> where T : ICalculationContext
    {
        private readonly IFormulaFactory<T> _formulaFactory;

        public FormulaTransformer(IFormulaFactory<T> formulaFactory)
        {
            _formulaFactory = formulaFactory;
        }

        public string TransformLineReferencesForInsert(string formula, int insertPosition, int numberInserted)
        {
            return _formulaFactory.Create(formula, true).Transform(n => TransformLineReferencesForInsert(n, insertPosition, numberInserted));
        }

        public string TransformLineReferencesForDelete(string formula, int deletePosition, int numberDeleted)
        {
            return _formulaFactory.Create(formula, true).Transform(n => TransformLineReferencesForDelete(n, deletePosition, numberDeleted));
        }

        /// <summary>
        /// Removes a set of possibly scattered lines; each position is tested against the
        /// reference's numbers as they were before this delete.
        /// </summary>
        public string TransformLineReferencesForDelete(string formula, params int[] deletePositions)
        {
            return _formulaFactory.Create(formula, true).Transform(n => TransformLineReferencesForDelete(n, deletePositions));
        }

        /// <summary>
        /// targetPosition and movedFromPositions are both in the numbering from before the move;
        /// the node-level overload below holds the arithmetic.
        /// </summary>
        public string TransformLineReferencesForMove(string formula, int targetPosition, params int[] movedFromPositions)
        {
            return _formulaFactory.Create(formula, true).Transform(n => TransformLineReferencesForMove(n, targetPosition, movedFromPositions));
        }

        /// <summary>
        /// Shifts every line reference by newLineNumber minus originalLineNumber, keeping
        /// references relative to the line the formula now sits on.
        /// </summary>
        public string TransformLineReferencesForPaste(string formula, int newLineNumber, int originalLineNumber)
        {
            return _formulaFactory.Create(formula, true).Transform(n => TransformLineReferencesForPaste(n, newLineNumber, originalLineNumber));
        }

        /// <summary>
        /// Renames uses of one define; matching ignores case, and the new name is written exactly
        /// as given.
        /// </summary>
        public string TransformDefineReferences(string formula, string originalDefineName, string newDefineName)
        {
            return _formulaFactory.Create(formula, true).Transform(n => TransformDefineReferences(n, originalDefineName, newDefineName));
        }

        /// <summary>
        /// Renames several defines at once; lookup uses the upper-cased variable name, so a
        /// reference matches only if that upper-cased form is found as a key by the dictionary's
        /// own comparer.
        /// </summary>
        public string TransformDefineReferences(string formula, System.Collections.Generic.IReadOnlyDictionary<string, string> variableNameMap)
        {
            return _formulaFactory.Create(formula, true).Transform(n => TransformDefineReferences(n, variableNameMap));
        }

        public string ReplaceLocalDefineValue(string formula, decimal? value)
        {
            // With no value there is nothing to write, so the formula text comes back untouched.
            if (!value.HasValue) return formula;

            var frm = _formulaFactory.Create(formula, true);

            // Only a Formula<T> flagged as a define formula has a value slot to replace; anything
            // else returns the original text rather than a re-rendered one.
            if (!(frm is Formula<T> typedFormula) || !typedFormula.IsDefineFormula)
                return formula;

            return TransformLocalDefineValue(typedFormula, value.Value);
        }

        private string TransformLocalDefineValue(Formula<T> frm, decimal newValue)
        {
            // The define call is normally the body itself; when it is not, the as-cast yields
            // null, which the overload below treats as no match.
            var defineFunctionNode = frm.Ast.Body as FunctionNode<T>;
            if (TransformLocalDefineValue(defineFunctionNode, newValue))
                return frm.Ast.ToText();

            // Unwrap, this is for top level formula nodes that are wrapped in a string node
            if (!(frm.Ast.Body is StringNode sn))
                return frm.Ast.ToText();

            // Exact type match, so a subclass of FunctionNode<T> is not picked, and only the first
            // such child is tried.
            defineFunctionNode = sn.Children.FirstOrDefault(c => c.GetType() == typeof(FunctionNode<T>)) as FunctionNode<T>;

            // The result is ignored and the tree is rendered either way, so a formula with no
            // replaceable value still comes back as re-rendered text.
            TransformLocalDefineValue(defineFunctionNode, newValue);

            return frm.Ast.ToText();
        }

        /// <summary>
        /// Accepts only calls named exactly Define or def (case-sensitive) whose last child is a
        /// ConvertToNullableDecimalNode, and swaps that node's body for a decimal constant; any
        /// other shape returns false and leaves the tree as it was.
        /// </summary>
        private bool TransformLocalDefineValue(FunctionNode<T> defineFunctionNode, decimal newValue)
        {
            if (defineFunctionNode == null ||
                (defineFunctionNode is {FunctionMetadata: {Name: "Define"}} == false &&
                 defineFunctionNode is {FunctionMetadata: {Name: "def"}} == false))
                return false;

            var valueConvertNode = defineFunctionNode.Children.LastOrDefault() as ConvertToNullableDecimalNode;

            if (valueConvertNode == null)
                return false;

            valueConvertNode.Body = new ConstantNode<decimal>(newValue);

            return true;
        }

        private bool TransformLineReferencesForMove(
            Node node,
            int targetPosition,
            int[] movedFromPositions)
        {
            var transformed = false;
            if (node is LineReferenceNode lineReferenceNode)
            {
                var start = lineReferenceNode.Start;
                var end = lineReferenceNode.End;
                // The loop compares each moved position with the reference's original start and
                // end, not the values already adjusted by earlier iterations, so each moved line
                // above the reference takes exactly one off.
                foreach (var p in movedFromPositions)
                {
                    // Example: with lines {2,3} moved to target 8, a reference to 2 becomes 8 - 2
                    // + 0 = 6, and a reference to 3 becomes 8 - 2 + 1 = 7.
                    if (start == p && !end.HasValue)
                    {
                        // A single reference to a moved line follows it: the moved lines keep
                        // their order at targetPosition, less those that were above it.
                        lineReferenceNode.Start = targetPosition - movedFromPositions.Count(m => m < targetPosition) + movedFromPositions.Count(m => m < p);
                        return true;
                    }
                    else
                    {
                        // With lines {2,3} moved, a reference to 5 loses one for each moved line
                        // and ends at 3.
                        if (start > p)
                        {
                            lineReferenceNode.Start--;
                            transformed = true;
                        }

                        // The comparison is lifted, so for a single reference End is null, the
                        // test is false and End stays null.
                        if (end >= p)
                        {
                            lineReferenceNode.End = lineReferenceNode.End - Math.Min(1, end.Value - p + 1);
                            transformed = true;
                        }
                    }
                }

                // This uses the original start, so references at or past the target gain room for
                // all moved lines; with {2,3} moved to 8, a reference to 10 drops to 8 in the loop
                // and returns to 10 here.
                if (start >= targetPosition)
                {
                    lineReferenceNode.Start += movedFromPositions.Length;
                    transformed = true;
                }

                if (end >= targetPosition)
                {
                    lineReferenceNode.End += movedFromPositions.Length;
                    transformed = true;
                }
            }

            return transformed;
        }

        private bool TransformLineReferencesForInsert(
            Node node,
            int insertPosition,
            int numberInserted)
        {
            var transformed = false;
            if (node is LineReferenceNode lineReferenceNode)
            {
                // A range that starts before the insert point but ends at or after it grows only
                // at the end: inserting 2 at 5 turns 3..6 into 3..8 and a single 7 into 9.
                if (lineReferenceNode.Start >= insertPosition)
                {
                    lineReferenceNode.Start += numberInserted;
                    transformed = true;
                }

                // A null End compares false here, so single references only ever move their Start.
                if (lineReferenceNode.End >= insertPosition)
                {
                    lineReferenceNode.End += numberInserted;
                    transformed = true;
                }
            }

            return transformed;
        }

        private bool TransformLineReferencesForDelete(
            Node node,
            int deletePosition,
            int numberDeleted)
        {
            var transformed = false;
            if (node is LineReferenceNode lineReferenceNode)
            {
                // A single reference inside the deleted block from deletePosition to
                // deletePosition + numberDeleted - 1 is marked -1 and reported as unchanged; a
                // range covering deleted lines is shrunk instead.
                if (lineReferenceNode.Start >= deletePosition && lineReferenceNode.Start <= deletePosition + numberDeleted - 1 && !lineReferenceNode.End.HasValue)
                {
                    lineReferenceNode.Start = -1;
                    // Don't adjust anything else if this is a deleted reference.
                    return transformed;
                }
                if (lineReferenceNode.Start > deletePosition)
                {
                    // Capping by the distance pulls a range start inside the block to the block's
                    // first line: deleting 3 lines at 5 turns a start of 6 into 5 and a start of 9
                    // into 6.
                    lineReferenceNode.Start -= Math.Min(numberDeleted, lineReferenceNode.Start - deletePosition);
                    transformed = true;
                }

                if (lineReferenceNode.End >= deletePosition)
                {
                    // End drops by the number of deleted lines at or below it, at most
                    // numberDeleted: deleting 3 at 5 turns 6..10 into 5..7 and 3..6 into 3..4.
                    lineReferenceNode.End = lineReferenceNode.End - Math.Min(numberDeleted, lineReferenceNode.End.Value - deletePosition + 1);
                    transformed = true;
                }
            }

            return transformed;
        }

        private bool TransformLineReferencesForDelete(
            Node node,
            int[] deletePositions)
        {
            var transformed = false;
            if (node is LineReferenceNode lineReferenceNode)
            {
                var start = lineReferenceNode.Start;
                var end = lineReferenceNode.End;
                // Example: deleting {2,5} turns a reference to 7 into 5 and the range 3..6 into
                // 2..4.
                foreach (var p in deletePositions)
                {
                    if (start == p && !end.HasValue)
                    {
                        lineReferenceNode.Start = -1;
                        // Don't adjust anything else if this is a deleted reference.
                    }
                    else
                    {
                        if (start > p)
                        {
                            lineReferenceNode.Start--;
                            transformed = true;
                        }

                        if (end >= p)
                        {
                            lineReferenceNode.End = lineReferenceNode.End - Math.Min(1, end.Value - p + 1);
                            transformed = true;
                        }
                    }
                }
            }

            return transformed;
        }
        private bool TransformLineReferencesForPaste(
            Node node,
            int newLineNumber,
            int originalLineNumber)
        {
            var transformed = false;
            if (node is LineReferenceNode lineReferenceNode)
            {
                var start = lineReferenceNode.Start;
                var end = lineReferenceNode.End;

                lineReferenceNode.Start = newLineNumber - (originalLineNumber - start);
                lineReferenceNode.End = newLineNumber - (originalLineNumber - end);

                // Any LineReferenceNode counts as transformed, even when the offset is zero.
                transformed = true;
            }

            return transformed;
        }

        private bool TransformDefineReferences(Node node, System.Collections.Generic.IReadOnlyDictionary<string, string> variableNameMap)
        {
            var transformed = false;
            if (node is VariableNode<T> variableNode)
            {
                var originalDefineName = variableNode.N.ToUpperInvariant();
                if (variableNameMap.ContainsKey(originalDefineName))
                {
                    variableNode.N = variableNameMap[originalDefineName];
                    transformed = true;
                }
            }
            // This recurses into every child itself instead of relying on the caller's traversal;
            // the result is true if any node in the subtree was renamed.
            foreach (var child in node.Children)
            {
                transformed |= TransformDefineReferences(child, variableNameMap);
            }
            return transformed;
        }

        private bool TransformDefineReferences(
            Node node,
            string originalDefineName,
            string newDefineName)
        {
            var transformed = false;
            if (node is VariableNode<T> variableNode)
            {
                // Both sides are upper-cased, so Rate matches RATE, while the replacement keeps
                // the casing of newDefineName.
                if (variableNode.N.ToUpperInvariant() == originalDefineName.ToUpperInvariant())
                {
                    variableNode.N = newDefineName;
                    transformed = true;
                }
            }

            foreach (var child in node.Children)
            {
                transformed |= TransformDefineReferences(child, originalDefineName, newDefineName);
            }

            return transformed;
        }
    }
}
