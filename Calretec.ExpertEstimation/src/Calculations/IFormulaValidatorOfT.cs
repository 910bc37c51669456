using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations
{
	/// <summary>
	/// A formula validator for the formulas of one calculation context type.
	/// </summary>
	public interface IFormulaValidator<T> : IFormulaValidator where T : ICalculationContext
	{
	}
}
