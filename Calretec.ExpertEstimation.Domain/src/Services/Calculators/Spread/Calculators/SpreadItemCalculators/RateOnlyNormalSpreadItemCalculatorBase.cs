/*
 * Shared base for rate-only and normal item calculators. It extends finalisation so that, when the
 * item is a spread group, every item in the group's cost schedule is finalised too and its output
 * is stored by item id in the project's direct cost schedule results.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ProjectMessageCreator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemCalculationFinaliserStrategies;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.RoundingCalculator;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators
{
  public abstract class RateOnlyNormalSpreadItemCalculatorBase : SpreadItemCalculatorBase
  {
    protected RateOnlyNormalSpreadItemCalculatorBase(
      ISpreadRoundingCalculator spreadRoundingCalculator,
      IEnumerable<IItemCalculationFinaliserStrategy> itemFinalizerStrategies) : base(spreadRoundingCalculator, itemFinalizerStrategies)
    {
    }

    /// <summary>
    /// Base finalisation of the group item itself runs first; assigned items are handled only when
    /// the context is a spread group context, otherwise nothing more happens.
    /// </summary>
    protected override void FinalizeSpreadResult(ISpreadItemCalculatorContext itemContext, ISpreadCalculatorContext context)
    {
      base.FinalizeSpreadResult(itemContext, context);

      if (itemContext is ISpreadGroupSpreadItemCalculatorContext spreadGroupSpreadItemCalculatorContext)
      {
        foreach (var assignedItemContext in spreadGroupSpreadItemCalculatorContext.SpreadGroupSpreadItem
          .GroupCostSchedule)
        {
          // Exactly one strategy must match each assigned item: none gives null and the exception
          // below, and more than one makes SingleOrDefault throw InvalidOperationException.
          var assignedItemFinalizerStrategy = ItemFinalizerStrategies.SingleOrDefault(s =>
            s.UseThisStrategy(assignedItemContext, context));

          if (assignedItemFinalizerStrategy == null)
          {
            throw new ExpertEstimationException("No item finalizer strategy located");
          }
          
          assignedItemFinalizerStrategy.Execute(assignedItemContext, context);
          
          // The indexer overwrites any result already stored for this item id, so the entry ends
          // up holding this finalised output.
          context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById[assignedItemContext.SpreadItem.Id] =
            assignedItemContext.CalculationOutputResult;
        }
      }
    }
  }
}
