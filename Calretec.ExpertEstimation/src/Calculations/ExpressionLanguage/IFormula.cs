using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    /// <summary>
    /// A parsed formula bound to one context type.
    /// </summary>
    public interface IFormula<in T> : IFormulaInfo where T : ICalculationContext
    {
        /// <summary>
        /// If an error occurred when trying to calculate a value with this forumla, this property will have the details of the
        /// error. Null if the forumla was calculated succesfully
        /// </summary>
        Exception CalculationError { get; }

        /// <summary>
        /// The types of additional results or calculations for the formula, or FunctionOutputs.None if there are no additional 
        /// outputs expected, beyond the function's result itself. 
        /// </summary>
        FunctionOutputs Outputs { get; }

        /// <summary>
        /// All line number references in the formula (including both the Eval and IValidate sections)
        /// </summary>
        IReadOnlyList<Range<int>> ReferencedLineNumbers { get; }

        /// <summary>
        /// True if the formula is valid and can be calculated. When false, the <see cref="CalculationError"/> will have details 
        /// about the parsing error.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Checks for the presence of a line reference to the specified line number in the formula
        /// </summary>
        /// <param name="lineNumber">The line number to check for</param>
        /// <returns>True if the formula contains a reference to the specified line</returns>
        bool References(int lineNumber);

        /// <summary>
        /// Checks if the formula references the lineReference, and that referenced line(s) exist in the project
        /// </summary>
        /// <param name="lineReference"></param>
        /// <returns></returns>
        bool HasExistingLineReference(Range<int> lineReference);

        /// <summary>
        /// A lambda/delegate that executes the formula and performs the formula's side effect when executed.
        /// </summary>
        Action<T> Compiled { get; }

        /// <summary>
        /// Returns the formula as a string, having transformed it using the provided transform lambda. This is used
        /// to transform formulae as they are copied/paste into lines - e.g. where the richest editions don't have a copied line 
        /// that references another line which will also be copied (in which case, their line references get updated during copy / paste).
        /// </summary>
        /// <param name="transform"></param>
        /// <returns>The formula, transformed by the transform function</returns>
        string Transform(Func<Ast.Node, bool> transform);

        /// <summary>
        /// Replaces the referenced line ranges, so References and HasExistingLineReference answer
        /// from the new list.
        /// </summary>
        void SetReferencedLineNumbers(List<Range<int>> referencedLineNumbers);
    }
}
