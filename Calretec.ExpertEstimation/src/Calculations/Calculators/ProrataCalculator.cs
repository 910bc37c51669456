/*
 * Returns the ratio of the new quantity to the previous one, so 10 then 15 gives 1.5, and a
 * previous quantity of zero throws.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Calculations.Calculators
{
    public class ProrataCalculator : IProrataCalculator
    {
        public decimal CalculateFactor(decimal previousQuantity, decimal newQuantity)
        {
            return newQuantity / previousQuantity;
        }
    }
}
