/*
 * Defines one void operation that calculates tax for items in the context.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Tax
{
    public interface ISpreadCalculatorTaxGenerator
    {
        void CalculateTaxForItems(ISpreadCalculatorContext context);
    }
}
