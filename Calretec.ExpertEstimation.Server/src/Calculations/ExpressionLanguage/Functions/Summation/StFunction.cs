/*
 * Five static overloads of one formula function each take a calculation context, an array of line
 * references and a nullable quantity. Each first passes the context and references to
 * SumFunction.Function. The direct cost, spread and overhead overloads then read totals back from
 * the same context and divide them by the quantity to set rates. The escalation overloads stop
 * after the sum. Which overload runs follows from the static type of the context argument.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Calretec.ExpertEstimation.Server.Calculations.ExpressionLanguage.Functions.Summation
{
    /// <summary>
    /// The function is exposed to formulas under this calvetro name. Every overload is a static method
    /// named Function, and the overload is chosen by the calculation context type.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "St", Justification = "St is the name of the function")]
    public static class StFunction
    {
        /// <summary>
        /// The direct cost overload sets the estimated and anticipated rates from their matching
        /// totals.
        /// </summary>
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInDirectCostSchedule]
        [Description("Sums the Direct Total and Sell Total of the specified lines and sets the Estimated Rate and Sell Rate by dividing the total by the specified quantity")]
        public static void Function(DirectCostScheduleItemCalculationContext context,
            [Description("The lines to sum")]LineReference[] references,
            [Description("The quantity to divide the total by to get the rate")]decimal? quantity)
        {
            // This call comes first, so the divisions below read the totals only after SumFunction
            // has run on the same context.
            SumFunction.Function(context, references);
            // A zero quantity returns before dividing, which leaves the rate properties unwritten
            // here and avoids a DivideByZeroException. A null quantity does not equal zero, so it
            // falls through to the divisions.
            if (quantity == 0) return;

            // This is lifted decimal division. A total of 1200 with a quantity of 4 gives a rate
            // of 300, and a null quantity or null total gives a null rate.
            context.EstimatedRate = context.EstimatedTotal / quantity;
            context.AnticipatedRate = context.AnticipatedTotal / quantity;
        }

        /// <summary>
        /// The spread overload sets the sell rates instead of the estimated and anticipated ones.
        /// </summary>
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInDirectCostScheduleSpread]
        [Description("Sums the Direct Total and Sell Total of the specified lines and sets the Estimated Rate and Sell Rate by dividing the total by the specified quantity")]
        public static void Function(DirectCostScheduleItemSpreadCalculationContext context,
            [Description("The lines to sum")]LineReference[] references,
            [Description("The quantity to divide the total by to get the rate")]decimal? quantity)
        {
            SumFunction.Function(context, references);
            // The same zero guard is written here as a condition, and a null quantity still enters
            // the block and yields null rates.
            if (quantity != 0)
            {
                context.SellRate = context.SellTotal / quantity;
                // The tax-inclusive rate uses the same quantity, so a sell total including tax of
                // 1100 with a quantity of 10 gives a rate of 110.
                context.SellRateIncludingTax = context.SellTotalIncludingTax / quantity;
            }
        }

        /// <summary>
        /// The quantity is accepted here but never read, so this overload only applies the sum.
        /// </summary>
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInDirectCostScheduleEscalation]
        [Description("Sums the Escalation Totals of the specified lines")]
        public static void Function(DirectCostScheduleItemEscalationCalculationContext context,
            [Description("The lines to sum")]LineReference[] references,
            [Description("The quantity to divide the total by to get the rate")]decimal? quantity)
        {
            SumFunction.Function(context, references);
        }

        /// <summary>
        /// The overhead overload uses the same zero guard and rate calculation as the direct cost
        /// overload.
        /// </summary>
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInOverheadCostSchedule]
        [Description("Sums the Overhead Total of the specified lines and sets the Estimated Rate by dividing the total by the specified quantity")]
        public static void Function(OverheadCostScheduleItemCalculationContext context,
            [Description("The lines to sum")]LineReference[] references,
            [Description("The quantity to divide the total by to get the rate")]decimal? quantity)
        {
            SumFunction.Function(context, references);
            if (quantity == 0) return;

            context.EstimatedRate = context.EstimatedTotal / quantity;
            context.AnticipatedRate = context.AnticipatedTotal / quantity;
        }

        /// <summary>
        /// As in the direct cost escalation overload, the quantity is not read.
        /// </summary>
        [ExcludesLineFromOtherFormulas]
        [SummationFunction]
        [MutuallyExclusiveWithResource]
        [FunctionAvailableInOverheadCostScheduleEscalation]
        [Description("Sums the Escalation Totals of the specified lines")]
        public static void Function(OverheadCostScheduleItemEscalationCalculationContext context,
            [Description("The lines to sum")]LineReference[] references,
            [Description("The quantity to divide the total by to get the rate")]decimal? quantity)
        {
            SumFunction.Function(context, references);
        }
    }
}
