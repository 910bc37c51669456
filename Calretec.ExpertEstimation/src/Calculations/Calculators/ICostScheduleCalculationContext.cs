using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	/// <summary>
	/// Variables are shared for the whole schedule calculation, not reset per line.
	/// </summary>
	public interface ICostScheduleCalculationContext
	{
		string Formula { get; }

		/// <summary>
		/// All of the variables that last the duration of the schedule calculation.
		/// </summary>
		Variables Variables { get; }

		ICostScheduleLineFormulaExecutor LineFormulaExecutor { get; set; }
	}
}
