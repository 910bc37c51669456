/*
 * Turns a previous and new quantity into one decimal prorata factor.
 */
namespace Calretec.ExpertEstimation.Calculations.Calculators
{
	public interface IProrataCalculator
	{
		decimal CalculateFactor(decimal previousQuantity, decimal newQuantity);
	}
}
