namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
    /// <summary>
    /// This is a special case for spread group items, this shuold NOT ever be used in any important calculatin logic. Soley for being able to do what is currently done with groups in the view
    /// </summary>
    public class SpreadGroupSpreadItemCalculationContext : SpreadItemCalculatorContext, ISpreadGroupSpreadItemCalculatorContext
    {
        /// <summary>
        /// Only hands the item to the base context, which also seeds the result quantity.
        /// </summary>
        public SpreadGroupSpreadItemCalculationContext(IDirectScheduleItemForSpreadCalculations spreadItem) : base(spreadItem)
        {
           
        }

        /// <summary>
        /// Null when the wrapped item is not a spread group item, because of the "as" cast.
        /// </summary>
        public ISpreadGroupSpreadItem SpreadGroupSpreadItem => SpreadItem as ISpreadGroupSpreadItem;

    }
}
