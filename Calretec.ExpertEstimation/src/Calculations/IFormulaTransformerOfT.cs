using Calretec.ExpertEstimation.Calculations.Contexts;

namespace Calretec.ExpertEstimation.Calculations
{
	/// <summary>
	/// A formula transformer for the formulas of one calculation context type.
	/// </summary>
	public interface IFormulaTransformer<T> : IFormulaTransformer where T : ICalculationContext
	{
	}
}
