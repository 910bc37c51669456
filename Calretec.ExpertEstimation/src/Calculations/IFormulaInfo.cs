/*
 * Read-only view of a formula: its non-null text plus six flags classifying what the formula does.
 */
using JetBrains.Annotations;

namespace Calretec.ExpertEstimation.Calculations
{
	public interface IFormulaInfo
	{
		[NotNull]
		string Text { get; }

		bool MutuallyExclusiveWithResource { get; }

		bool ExcludesLineFromOtherFormulas { get; }

		bool IsSummationFormula { get; }

		bool IsDefineFormula { get; }

		bool IsResourceUsageFormula { get; }

		bool IsRelativeSummationFormula { get; }
	}
}
