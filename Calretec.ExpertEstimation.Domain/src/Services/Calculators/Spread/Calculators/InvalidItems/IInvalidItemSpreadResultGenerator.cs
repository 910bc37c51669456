/*
 * Declares one void step that creates empty spread results for items that do not contribute.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.InvalidItems
{
    public interface IInvalidItemSpreadResultGenerator
    {
        void GenerateEmptySpreadResultsForNonContributingItems(ISpreadCalculatorContext context);
    }
}
