/*
 * Margin calculations by type, each returning a RegularMarginCalculatorResult: one on total cost
 * from a context, one individual margin on contract value from the basic contract value and
 * on-total-cost total, and one combined from a total percentage. A final helper returns a plain
 * decimal from a percentage and total contract value.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;

namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
	public interface IMarginTypeCalculators
	{
		RegularMarginCalculatorResult CalculateMarginOnTotalCost(IRegularMarginCalculatorContext context, IProjectMargin margin);

		RegularMarginCalculatorResult CalculateIndividualMarginOnContractValue(decimal basicContractValue, decimal onTotalCostMarginTotal, IProjectMargin margin);

		RegularMarginCalculatorResult CalculateCombinedMarginOnContractValue(decimal totalContractValuePercentage, decimal contractValueMarginValue, IProjectMargin contractValueMargin);

		decimal CalculateContractValueMargin(decimal percentage, decimal totalContractValue);
	}
}
