/*
 * Checks whether a non-null formula string is valid, returning a bool.
 */
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Calculations
{
	public interface IFormulaValidator
	{
		bool IsValid([NotNull]string formula);
	}
}
