/*
 * String-in, string-out rewrites of formula text that keep line references and define names
 * correct after lines are inserted, deleted, pasted or moved, or defines are renamed. Each method
 * returns the new formula text instead of changing state.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations
{
	public interface IFormulaTransformer
	{
		string TransformLineReferencesForInsert(string formula, int insertPosition, int numberInserted);

		string TransformLineReferencesForDelete(string formula, int deletePosition, int numberDeleted);

		/// <summary>
		/// Overload for several deleted positions, each given separately rather than as one
		/// contiguous run.
		/// </summary>
		string TransformLineReferencesForDelete(string formula, int[] deletePositions);

		string TransformLineReferencesForPaste(string formula, int newLineNumber, int originalLineNumber);

		/// <summary>
		/// params accepts one or more source positions moved to a single target.
		/// </summary>
		string TransformLineReferencesForMove(string formula, int targetPosition, params int[] movedFromPositions);

		string TransformDefineReferences(string formula, string originalDefineName, string newDefineName);

		/// <summary>
		/// Renames many defines in one pass using an old-to-new name map.
		/// </summary>
		string TransformDefineReferences(string formula, IReadOnlyDictionary<string, string> variableNameMap);
		string ReplaceLocalDefineValue(string formula, decimal? value);
	}
}
