/*
 * Spreads the nominated total of one spread item across the spread pools, either split by resource
 * type or as a single item value. Both public methods follow the same order. They first check that
 * the nomination is valid and build one SpreadNominationCalculationContext. Each margin processor
 * then runs in MarginProcessorType order on that shared context, and the method stops early if no
 * remaining markup is left. Finally they compute the value base that the markup is spread over and
 * hand it to every registered pool amounts calculator. The context object is the only state passed
 * between these steps.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationMarginProcessor;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.NominationTotalValueCalculator;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypePortionsForNomination;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations.ResourceTypeSpreadPoolAmounts;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes.Spreading;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Nominations
{
	public class SpreadNominationCalculator : ISpreadNominationCalculator
	{
		private readonly ISpreadNominationHelpers _spreadNominationHelpers;
		/// <summary>
		/// Every injected processor is run on each nomination, ordered by MarginProcessorType
		/// rather than by registration order.
		/// </summary>
		private readonly IEnumerable<INominationMarginProcessor> _nominationMarginProcessors;
		private readonly INominationTotalValueCalculator _nominationTotalValueCalculator;
		private readonly IResourceTypePortionsForNominationsCalculator _resourceTypePortionsForNominationsCalculator;
		/// <summary>
		/// Every implementation receives the same inputs; none is selected over another.
		/// </summary>
		private readonly IEnumerable<INominationSpreadPoolAmountsCalculator> _nominationSpreadPoolAmountsCalculator;

		public SpreadNominationCalculator(
			[NotNull] ISpreadNominationHelpers spreadNominationHelpers,
			[NotNull] IEnumerable<INominationMarginProcessor> nominationMarginProcessors,
			[NotNull] INominationTotalValueCalculator nominationTotalValueCalculator,
			[NotNull] IResourceTypePortionsForNominationsCalculator resourceTypePortionsForNominationsCalculator,
			[NotNull] IEnumerable<INominationSpreadPoolAmountsCalculator> nominationSpreadPoolAmountsCalculator)
		{
			_spreadNominationHelpers = spreadNominationHelpers;
			_nominationMarginProcessors = nominationMarginProcessors;
			_nominationTotalValueCalculator = nominationTotalValueCalculator;
			_resourceTypePortionsForNominationsCalculator = resourceTypePortionsForNominationsCalculator;
			_nominationSpreadPoolAmountsCalculator = nominationSpreadPoolAmountsCalculator;
		}

		public void AllocateNominationBasedOnResourceTypes(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
		{
			if (!_spreadNominationHelpers.IsValidNomination(itemContext))
			{
				return;
			}

			var nominatedTotal = _spreadNominationHelpers.CalculateNominatedTotal(itemContext);
			// Building the context already computes RemainingNominationMarkup, so the margin
			// processors below start from nominated total minus estimated total.
			var nominationContext = new SpreadNominationCalculationContext(itemContext, nominatedTotal);

			if (!nominationContext.NominatedTotal.HasValue)
			{
				// The line number only appears when the item context is a
				// DirectCostSpreadItemCalculationContext; any other context prints "(Unknown)".
				throw new ExpertEstimationException($"Direct Cost Line Number {(itemContext as DirectCostSpreadItemCalculationContext)?.DirectCostSpreadItem?.LineNumber.ToString() ?? "(Unknown)"} has a confusing Locked Sell Rate / Nomination state.");
			}

			// All processors share nominationContext, so whatever they leave in
			// RemainingNominationMarkup is what the zero check below sees.
			_nominationMarginProcessors.OrderBy(p => p.MarginProcessorType).ForEach(p => p.Process(nominationContext, context));

			if (nominationContext.RemainingNominationMarkup.IsZero())
			{
				// Nominated, and all of the nomination has been "used" as markup / overrides, etc.
				return;
			}

			var valueForNominationPerResourceType = _nominationTotalValueCalculator.CalculateTotalValueUsedForNominationPerResType(itemContext, context);
			// Portions are derived from the per-resource-type values just computed, so both must
			// come from the same item and spread context.
			var resourceTypePortions = _resourceTypePortionsForNominationsCalculator.CalculateResourceTypePortionsForNomination(itemContext, context, valueForNominationPerResourceType);

			// A zero total only adds a project message. It does not return, so the pool
			// calculators still run with the zero-valued inputs.
			if (valueForNominationPerResourceType.Sum(s => s.Value).IsZero())
			{
				context.AddProjectMessage(new SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage(itemContext.SpreadItem.LineNumber, itemContext.SpreadItem.Name, itemContext.SpreadItem.Id));
			}

			_nominationSpreadPoolAmountsCalculator.ForEach(r => { r.AllocatePoolValuesPerResourceType(nominationContext, context, resourceTypePortions, valueForNominationPerResourceType); });
		}

		/// <summary>
		/// Same flow as AllocateNominationBasedOnResourceTypes, but the markup is spread against
		/// one total value instead of per-resource-type portions.
		/// </summary>
		public void AllocateNominationBasedOnItemValue(ISpreadCalculatorContext context, ISpreadItemCalculatorContext itemContext)
		{
			if (!_spreadNominationHelpers.IsValidNomination(itemContext))
			{
				return;
			}

			var nominatedTotal = _spreadNominationHelpers.CalculateNominatedTotal(itemContext);
			var nominationContext = new SpreadNominationCalculationContext(itemContext, nominatedTotal);

			if (!nominationContext.NominatedTotal.HasValue)
			{
				throw new ExpertEstimationException($"Direct Cost Line Number {(itemContext as DirectCostSpreadItemCalculationContext)?.DirectCostSpreadItem?.LineNumber.ToString() ?? "(Unknown)"} has a confusing Locked Sell Rate / Nomination state.");
			}

			_nominationMarginProcessors.OrderBy(p => p.MarginProcessorType).ForEach(p => p.Process(nominationContext, context));

			if (nominationContext.RemainingNominationMarkup.IsZero())
			{
				// Nominated, and all of the nomination has been "used" as markup / overrides, etc.
				return;
			}

			var valueForNomination = _nominationTotalValueCalculator.CalculateTotalValueUsedForNomination(itemContext, context);

			// As in the resource-type path, the message is informational and allocation continues
			// below.
			if (valueForNomination.IsZero())
			{
				context.AddProjectMessage(new SpreadCalcSpreadPoolsTotalOfZeroNoNominationProjectMessage(itemContext.SpreadItem.LineNumber, itemContext.SpreadItem.Name, itemContext.SpreadItem.Id));
			}

			_nominationSpreadPoolAmountsCalculator.ForEach(r => { r.AllocatePoolValues(nominationContext, context, valueForNomination); });
		}
	}
}
