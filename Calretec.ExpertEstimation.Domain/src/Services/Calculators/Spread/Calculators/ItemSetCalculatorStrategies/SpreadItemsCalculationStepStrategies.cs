/*
 * Selects and calculates the direct cost schedule items of one spread calculation step per
 * strategy class, with each strategy reporting its step through CalculationStep. The five item
 * strategies share SpreadItemsCalculationStepStrategyBase. It gathers candidates from
 * context.DirectCostScheduleItemsById using the subclass's ItemFilter and the ids from
 * GetValidSpreadItemIds, and drops items already present in the project spread results. It then
 * sorts them and passes each one to the single ISpreadItemCalculator that matches the sell rate
 * mode and step. The redistribution strategy instead hands the whole context to the resource type
 * distributer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Calretec.ExpertEstimation.Domain.Enumerations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ResourceTypeDistribution;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.ItemSetCalculatorStrategies
{
	public class SpreadItemsCalculationStepContributingItemsStrategy : SpreadItemsCalculationStepStrategyBase
	{
		public SpreadItemsCalculationStepContributingItemsStrategy(ISpreadItemSelectionHelpers spreadItemSelectionHelpers, IEnumerable<ISpreadItemCalculator> spreadItemCalculators) : base(spreadItemSelectionHelpers, spreadItemCalculators)
		{
		}

		public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.NormalItems;

		/// <summary>
		/// Takes unnominated Contributing items whose sell rate is not locked, so locked and
		/// nominated items fall to their own steps.
		/// </summary>
		protected override Func<IDirectScheduleItemForSpreadCalculations, Guid[], bool> ItemFilter =>
			(dc, validItemIdsForSpread) => validItemIdsForSpread.Contains(dc.Id) &&
										   dc.NominationType == NominationType.None &&
										   dc.ItemType == CostScheduleItemType.Contributing &&
										   !dc.LockedSellRate.HasValue;

		/// <summary>
		/// Spread group items are appended after the filtered schedule items without passing
		/// ItemFilter or the existing-result check. They are added even when the base returns an
		/// empty list because no ids were valid for spread.
		/// </summary>
		protected override IList<IDirectScheduleItemForSpreadCalculations> GetItemsForCalculation(ISpreadCalculatorContext context)
		{
			var items = base.GetItemsForCalculation(context);
			items.AddRange(context.SpreadGroupItems);
			return items;
		}
	}


	public class SpreadItemsCalculationStepLockedSellRatesStrategy : SpreadItemsCalculationStepStrategyBase
	{
		public SpreadItemsCalculationStepLockedSellRatesStrategy(ISpreadItemSelectionHelpers spreadItemSelectionHelpers, IEnumerable<ISpreadItemCalculator> spreadItemCalculators) : base(spreadItemSelectionHelpers, spreadItemCalculators)
		{
		}

		public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.LockedSellRates;

		/// <summary>
		/// Unlike the other unnominated filters, this one ignores ItemType and Mode, so any
		/// unnominated item with a locked sell rate matches here.
		/// </summary>
		protected override Func<IDirectScheduleItemForSpreadCalculations, Guid[], bool> ItemFilter =>
			(dc, validItemIdsForSpread) => validItemIdsForSpread.Contains(dc.Id) &&
										   dc.NominationType == NominationType.None &&
										   dc.LockedSellRate.HasValue;
	}


	public class SpreadItemsCalculationStepNominationsStrategy : SpreadItemsCalculationStepStrategyBase
	{
		public SpreadItemsCalculationStepNominationsStrategy(ISpreadItemSelectionHelpers spreadItemSelectionHelpers, IEnumerable<ISpreadItemCalculator> spreadItemCalculators) : base(spreadItemSelectionHelpers, spreadItemCalculators)
		{
		}

		public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.NominatedItems;

		/// <summary>
		/// Every nominated item whose id is valid for spread is taken, whatever its item type, mode
		/// or locked sell rate.
		/// </summary>
		protected override Func<IDirectScheduleItemForSpreadCalculations, Guid[], bool> ItemFilter =>
			(dc, validItemIdsForSpread) => validItemIdsForSpread.Contains(dc.Id) &&
										   dc.NominationType != NominationType.None;
	}


	public class SpreadItemsCalculationStepProvisionalSumItemsStrategy : SpreadItemsCalculationStepStrategyBase
	{
		public SpreadItemsCalculationStepProvisionalSumItemsStrategy(ISpreadItemSelectionHelpers spreadItemSelectionHelpers, IEnumerable<ISpreadItemCalculator> spreadItemCalculators) : base(spreadItemSelectionHelpers, spreadItemCalculators)
		{
		}

		public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.ProvisionalSumItems;

		/// <summary>
		/// This filter matches on Mode rather than ItemType, so a Contributing item in Provisional
		/// mode satisfies both this filter and the Contributing one. Once a result for its id
		/// exists in DirectCostScheduleItemSpreadResultsById, the base skips it in any later step.
		/// </summary>
		protected override Func<IDirectScheduleItemForSpreadCalculations, Guid[], bool> ItemFilter =>
			(dc, validItemIdsForSpread) => validItemIdsForSpread.Contains(dc.Id) &&
										   dc.NominationType == NominationType.None &&
										   dc.Mode == CostScheduleItemMode.Provisional &&
										   !dc.LockedSellRate.HasValue;
	}


	public class SpreadItemsCalculationStepRateOnlyItemsStrategy : SpreadItemsCalculationStepStrategyBase
	{
		public SpreadItemsCalculationStepRateOnlyItemsStrategy(ISpreadItemSelectionHelpers spreadItemSelectionHelpers, IEnumerable<ISpreadItemCalculator> spreadItemCalculators) : base(spreadItemSelectionHelpers, spreadItemCalculators)
		{
		}

		public override SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.RateOnlyItems;

		protected override Func<IDirectScheduleItemForSpreadCalculations, Guid[], bool> ItemFilter =>
			(dc, validItemIdsForSpread) => validItemIdsForSpread.Contains(dc.Id) &&
										   dc.NominationType == NominationType.None &&
										   dc.ItemType == CostScheduleItemType.RateOnly &&
										   !dc.LockedSellRate.HasValue;
	}


	public class SpreadItemsCalculationStepRedistributeResourceTypeValuesStrategy : ISpreadItemsCalculationStepStrategy
	{
		private readonly INonSpreadableResourceTypeDistributer _nonSpreadableResourceTypeDistributer;

		public SpreadItemsCalculationStepRedistributeResourceTypeValuesStrategy(INonSpreadableResourceTypeDistributer spreadableResourceTypeDistributer)
		{
			_nonSpreadableResourceTypeDistributer = spreadableResourceTypeDistributer;
		}

		public void Execute(ISpreadCalculatorContext context)
		{
			// For any other calculation type the step does nothing.
			if (context.SpreadCalculatorSettings.SpreadCalculationType == SpreadCalculationType.ResourceTypeContent)
			{
				_nonSpreadableResourceTypeDistributer.DistributeNonSpreadableResourceTypes(context);
			}
		}

		public SpreadItemCalculationStep CalculationStep => SpreadItemCalculationStep.RedistributeNonSpreadableResourceTypes;
	}


	/// <summary>
	/// Holds the shared selection, ordering and dispatch logic. Subclasses supply only
	/// CalculationStep and ItemFilter, and may extend GetItemsForCalculation.
	/// </summary>
	public abstract class SpreadItemsCalculationStepStrategyBase : ISpreadItemsCalculationStepStrategy
	{
		private readonly IEnumerable<ISpreadItemCalculator> _spreadItemCalculators;
		public abstract SpreadItemCalculationStep CalculationStep { get; }
		protected ISpreadItemSelectionHelpers SpreadItemSelectionHelpers { get; }

		protected SpreadItemsCalculationStepStrategyBase(ISpreadItemSelectionHelpers spreadItemSelectionHelpers, IEnumerable<ISpreadItemCalculator> spreadItemCalculators)
		{
			_spreadItemCalculators = spreadItemCalculators;
			SpreadItemSelectionHelpers = spreadItemSelectionHelpers;
		}

		public virtual void Execute(ISpreadCalculatorContext context)
		{
			var spreadItemsForStep = GetItemsForCalculation(context);

			// Returning before the calculator lookup means a step with no items never throws for a
			// missing calculator.
			if (spreadItemsForStep.Count == 0)
			{
				return;
			}

			var sortedItems = SortItemsForCalculation(spreadItemsForStep);

			// Cancellation is checked only once, before any item is calculated; after the loop
			// starts, every sorted item is processed.
			if (context.CancellationToken.IsCancellationRequested)
			{
				return;
			}

			// SingleOrDefault needs at most one calculator to answer for this sell rate type and
			// step. Two matches throw an InvalidOperationException, and no match reaches the
			// exception below.
			var spreadItemCalculator = _spreadItemCalculators.SingleOrDefault(i => i.UseThisCalculator(context.SpreadCalculatorSettings.CalculateResourceSellRateType, CalculationStep));

			if (spreadItemCalculator == null)
			{
				throw new ExpertEstimationException($"No Spread Item Calculation strategy found. [Calculation Step: {CalculationStep}, Sell Rate Mode: {context.SpreadCalculatorSettings.CalculateResourceSellRateType}]");
			}

			foreach (var item in sortedItems)
			{
				// The choice is made on the runtime type, so spread group items added by the
				// contributing strategy get a spread group context and all other items get a
				// direct cost context.
				var spreadItemCalculatorContext = item.GetType().IsAssignableTo<ISpreadGroupSpreadItem>()
					? BuildSpreadGroupItemCalculatorContext(item)
					: BuildItemCalculatorContext(item);

				spreadItemCalculator.CalculateItem(spreadItemCalculatorContext, context);
			}
		}

		private IEnumerable<IDirectScheduleItemForSpreadCalculations> SortItemsForCalculation(IEnumerable<IDirectScheduleItemForSpreadCalculations> itemsToSort)
		{
			return
				itemsToSort
					.OrderByDescending(item => Math.Abs(item.Quantity))
					.ThenBy(item => item.LineNumber)
					.ToArray();
		}

		private ISpreadItemCalculatorContext BuildSpreadGroupItemCalculatorContext(IDirectScheduleItemForSpreadCalculations item)
		{
			return new SpreadGroupSpreadItemCalculationContext(item);
		}

		private ISpreadItemCalculatorContext BuildItemCalculatorContext(IDirectScheduleItemForSpreadCalculations item)
		{
			return new DirectCostSpreadItemCalculationContext(item);
		}

		protected abstract Func<IDirectScheduleItemForSpreadCalculations, Guid[], bool> ItemFilter { get; }

		/// <summary>
		/// Returns a new mutable list so overrides can append to it.
		/// </summary>
		protected virtual IList<IDirectScheduleItemForSpreadCalculations> GetItemsForCalculation(ISpreadCalculatorContext context)
		{
			var validItemIdsForSpread = SpreadItemSelectionHelpers.GetValidSpreadItemIds(context);
			var items = new List<IDirectScheduleItemForSpreadCalculations>();

			// With no valid ids no schedule item can pass a filter, so the dictionary is not
			// scanned.
			if (validItemIdsForSpread.Length == 0)
			{
				return items;
			}

			// Items that already have an entry in DirectCostScheduleItemSpreadResultsById are
			// excluded, so an item is not calculated twice when several steps run against the same
			// context.
			items.AddRange(context.DirectCostScheduleItemsById.Values
				.Where(dc => ItemFilter(dc, validItemIdsForSpread))
				.Where(dc => !context.ProjectSpreadResult.DirectCostScheduleItemSpreadResultsById.ContainsKey(dc.Id)));

			return items;
		}
	}
}
