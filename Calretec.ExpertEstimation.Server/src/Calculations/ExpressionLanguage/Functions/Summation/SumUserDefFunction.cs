/*
 * Implements a spreadsheet-style summation function that totals the cost schedule lines whose
 * value in a named user column matches a criteria string, writing the result onto the current
 * line's calculation context. Five Function overloads cover direct and overhead item calculation,
 * direct and overhead escalation, and direct spread. Each overload first checks that the column
 * exists in the parent context's UserColumnValues and otherwise blanks its outputs; the two item
 * overloads also add a project message when the current line's item is found. The item overloads
 * pick lines with GetLinesIncludingEffectivelyExcluded, drop effectively excluded ones, then sum
 * totals and rebuild resource usage through UpdateCurrentLineValues. The escalation overloads sum
 * values gathered by GetEscalationResults, and the spread overload sums results from GetLines.
 */
namespace Calretec.ExpertEstimation.Server.Calculations.ExpressionLanguage.Functions.Summation
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Attributes;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions.Shared;
    using Calretec.ExpertEstimation.Domain.CalculationContexts;
    using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
    using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
    using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
    using Calretec.ExpertEstimation.Domain.Interfaces;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule;
    using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule;

    #endregion Using Directives

    public static class SumUserDefFunction
	{
		#region Constants

		/// <summary>
		/// These texts feed the Description attributes on every overload and on their column and
		/// criteria parameters, so changing one changes all five overloads' descriptions at once.
		/// </summary>
		private const string FunctionDescription = "Sums the totals of the lines where the specified user columns match the criteria";
		private const string UserColumnDescription = "The user column, in double inverted commas";
		private const string MatchCriteriaDescription = "The match criteria (with or without a wild card of *), in double inverted commas";
		
		#endregion Constants

		#region Static Methods

		/// <summary>
		/// The five overloads take the same column and criteria parameters and differ only in
		/// context type and in the FunctionAvailableIn... attribute they carry.
		/// </summary>
		[MutuallyExclusiveWithResource]
		[ExcludesLineFromOtherFormulas]
		[SummationFunction]
		[FunctionAvailableInDirectCostSchedule]
		[Description(FunctionDescription)]
		public static void Function(
		    DirectCostScheduleItemCalculationContext context,
			[Description(UserColumnDescription)] StringConstantReference column, 
			[Description(MatchCriteriaDescription)] StringConstantReference criteria)
		{
            // An unknown column is not an error: the line's outputs are blanked, and the method
            // returns before any line query runs, because the private helpers index
            // UserColumnValues by this key.
            if (!context.ParentContext.UserColumnValues.ContainsKey(column.StringConstant))
            {
                ClearCurrentLineValues(context.CurrentLine);

                context.EstimatedTotal = 0;

                // The project message is added only when the current line's Id is present in
                // ItemsById; otherwise the line is still blanked but nothing is reported.
                if (context.ParentContext.ItemsById.TryGetValue(context.CurrentLine.Id, out var item))
                {
                    var projectMessage =
                        new DirectCostScheduleItemReferencesMissingUserColumnProjectMessage(
                            context.ParentContext.ProjectMessageSource,
                            column.StringConstant,
                            item.Id,
                            item.LineNumber);

                    context.ParentContext.AddProjectMessage(projectMessage);
                }

                return;
            }

            // The returned sequence is deferred; it is enumerated exactly once, by the ToArray on
            // the next line.
            var lineReferences = GetLinesIncludingEffectivelyExcluded(context.ParentContext, column.StringConstant, criteria.StringConstant);

            // matchedLines drives the estimated total and the resource usage. The narrower set
            // below also drops lines ExcludedFromProject and lines whose AnticipatedTotal fails
            // IsNotNullOrZero, and it feeds only the anticipated figures.
            var matchedLines = lineReferences.Where(l => !l.ItemResult.IsEffectivelyExcluded).ToArray();
            var notEffectivelyExcludedMatchedLines = matchedLines.Where(l => !l.Item.ExcludedFromProject && (l.ItemResult.AnticipatedTotal.IsNotNullOrZero())).ToArray();

            // This rebuilds the current line's usage, per-type totals and carbon factors from the
            // matched results. It runs before the totals are set, but reads none of them.
            UpdateCurrentLineValues(context.CurrentLine, matchedLines.Select(i => i.ItemResult).ToArray(), context.ParentContext.CalculatedResourcesById);

            context.EstimatedTotal = matchedLines.Sum(l => l.ItemResult.CostEstimateEstimatedTotal);
            // The anticipated total and the local sum on the next line use the same narrower line
            // set. That makes the ratio below compare like with like: estimate against anticipated
            // for the same lines.
            context.AnticipatedTotal = notEffectivelyExcludedMatchedLines.Sum(l => l.ItemResult.ItemAnticipatedTotal);
            
			var anticipatedTotal = notEffectivelyExcludedMatchedLines.Sum(l => l.ItemResult.CostEstimateEstimatedTotal);
			
			// The guard is on the estimate sum of the narrower set. For example, if those lines
			// have estimates summing to 120 and anticipated totals summing to 100, the result is
			// (120 - 100) / 100 = 0.2, a fraction rather than a percentage. With no such lines,
			// the sum is 0 and the result is null.
			if(anticipatedTotal == 0) 
			{
				context.AnticipatedPercentageDifference = null;
			}
			else 
			{
				context.AnticipatedPercentageDifference = (anticipatedTotal - context.AnticipatedTotal) / context.AnticipatedTotal;
			}
		}

		/// <summary>
		/// This is the escalation counterpart of the direct overload. It works on escalated
		/// resource values rather than totals and raises no project message.
		/// </summary>
		[MutuallyExclusiveWithResource]
		[ExcludesLineFromOtherFormulas]
		[SummationFunction]
		[FunctionAvailableInDirectCostScheduleEscalation]
		[Description(FunctionDescription)]
		public static void Function(
		    DirectCostScheduleItemEscalationCalculationContext context,
			[Description(UserColumnDescription)] StringConstantReference column, 
			[Description(MatchCriteriaDescription)] StringConstantReference criteria)
		{
			// When the column is missing, both escalation values are replaced with new
			// EscalatedResourceValue instances rather than being added to.
			if (!context.ParentContext.UserColumnValues.ContainsKey(column.StringConstant))
			{
				context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues = new EscalatedResourceValue();
				context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues = new EscalatedResourceValue();

				return;
			}

			// ToArray runs the deferred query once, so the two AddValues calls below receive the
			// same materialised results instead of re-running the lookup.
			var matchedEscalatedResults = GetEscalationResults(context, column.StringConstant, criteria.StringConstant).ToArray();

			// Both the cost-estimate and item-total escalation of the current line receive the
			// matched lines' CostEstimateResourceEscalationValues; the lines' item-total
			// escalation is not used.
			context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues.AddValues(matchedEscalatedResults);
			context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues.AddValues(matchedEscalatedResults);
		}

		/// <summary>
		/// This mirrors the direct item overload line for line, except that it uses overhead
		/// contexts and the overhead project message type.
		/// </summary>
		[MutuallyExclusiveWithResource]
		[ExcludesLineFromOtherFormulas]
		[FunctionAvailableInOverheadCostSchedule]
		[SummationFunction]
		[Description(FunctionDescription)]
		public static void Function(
		    OverheadCostScheduleItemCalculationContext context,
			[Description(UserColumnDescription)] StringConstantReference column, 
			[Description(MatchCriteriaDescription)] StringConstantReference criteria)
		{
            if (!context.ParentContext.UserColumnValues.ContainsKey(column.StringConstant))
            {
                ClearCurrentLineValues(context.CurrentLine);

                context.EstimatedTotal = 0;

                if (context.ParentContext.ItemsById.TryGetValue(context.CurrentLine.Id, out var item))
                {
                    var projectMessage =
                        new OverheadCostScheduleItemReferencesMissingUserColumnProjectMessage
                        (
                            context.ParentContext.ProjectMessageSource,
                            column.StringConstant,
                            item.Id,
                            item.LineNumber);

                    context.ParentContext.AddProjectMessage(projectMessage);
                }

                return;
            }

            // This resolves to the overhead overload of GetLinesIncludingEffectivelyExcluded
            // because ParentContext is an overhead context.
            var lines = GetLinesIncludingEffectivelyExcluded(context.ParentContext, column.StringConstant, criteria.StringConstant);

            var matchedLines = lines.Where(l => !l.ItemResult.IsEffectivelyExcluded).ToArray();
            // As in the direct overload, ExcludedFromProject lines and lines failing
            // IsNotNullOrZero on AnticipatedTotal count toward the estimate but not toward the
            // anticipated figures.
            var notEffectivelyExcludedMatchedLines = matchedLines.Where(l => !l.Item.ExcludedFromProject && (l.ItemResult.AnticipatedTotal.IsNotNullOrZero())).ToArray();

			UpdateCurrentLineValues(context.CurrentLine, matchedLines.Select(i => i.ItemResult).ToArray(), context.ParentContext.CalculatedResourcesById);
            
			context.EstimatedTotal = matchedLines.Sum(l => l.ItemResult.CostEstimateEstimatedTotal);
			context.AnticipatedTotal = notEffectivelyExcludedMatchedLines.Sum(l => l.ItemResult.ItemAnticipatedTotal);

			// The local sum is the estimated total of only the narrower line set, and it decides
			// whether a percentage difference is produced.
			var anticipatedTotal = notEffectivelyExcludedMatchedLines.Sum(l => l.ItemResult.CostEstimateEstimatedTotal);
			
			if(anticipatedTotal == 0) 
			{
				context.AnticipatedPercentageDifference = null;
			}
			else 
			{
				context.AnticipatedPercentageDifference = (anticipatedTotal - context.AnticipatedTotal) / context.AnticipatedTotal;
			}
		}

		/// <summary>
		/// This is the overhead escalation counterpart. It differs from the direct escalation
		/// overload only in which GetEscalationResults overload it calls.
		/// </summary>
		[MutuallyExclusiveWithResource]
		[ExcludesLineFromOtherFormulas]
		[FunctionAvailableInOverheadCostScheduleEscalation]
		[SummationFunction]
		[Description(FunctionDescription)]
		public static void Function(
		    OverheadCostScheduleItemEscalationCalculationContext context,
			[Description(UserColumnDescription)] StringConstantReference column, 
			[Description(MatchCriteriaDescription)] StringConstantReference criteria)
		{
			if (!context.ParentContext.UserColumnValues.ContainsKey(column.StringConstant))
			{
				context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues = new EscalatedResourceValue();
				context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues = new EscalatedResourceValue();

				return;
			}

			// The array is materialised so both AddValues calls below use one evaluation of the
			// query.
			var matchedEscalatedResults = GetEscalationResults(context, column.StringConstant, criteria.StringConstant).ToArray();

			context.CurrentLineEscalationResult.CostEstimateResourceEscalationValues.AddValues(matchedEscalatedResults);
			context.CurrentLineEscalationResult.ItemTotalResourceEscalationValues.AddValues(matchedEscalatedResults);
		}

		/// <summary>
		/// The spread overload sums sell, tax and per-resource-type spread figures of matched
		/// lines, then derives a markup against the current line's direct estimated total.
		/// </summary>
		[MutuallyExclusiveWithResource]
		[ExcludesLineFromOtherFormulas]
		[SummationFunction]
		[FunctionAvailableInDirectCostScheduleSpread]
		[Description(FunctionDescription)]
		public static void Function(
		    DirectCostScheduleItemSpreadCalculationContext context,
			[Description(UserColumnDescription)] StringConstantReference column, 
			[Description(MatchCriteriaDescription)] StringConstantReference criteria)
		{
			// With no such column, SellTotal is zeroed, each spread dictionary and quantity map is
			// replaced by an empty one, and EffectiveMarkup is cleared.
			if (!context.ParentContext.UserColumnValues.ContainsKey(column.StringConstant))
			{
				context.SellTotal = 0;
				context.HiddenItemSpread = new Dictionary<ResourceType, decimal>();
				context.OverheadSpread = new Dictionary<ResourceType, decimal>();
				context.RiskAndOpportunitySpread = new Dictionary<ResourceType, decimal>();
				context.PreMarginAdjustmentSpread = new Dictionary<ResourceType, decimal>();
				context.MarginSpread = new Dictionary<ResourceType, decimal>();
				context.PostMarginAdjustmentSpread = new Dictionary<ResourceType, decimal>();
				context.UnitQuantitiesFromSpreadPerResourceType = new Dictionary<ResourceType, IDictionary<string, decimal>>();
				context.CarbonFactorQuantitiesFromSpreadPerResourceType = new Dictionary<ResourceType, IDictionary<Guid, decimal>>();

				context.EffectiveMarkup = null;

				return;
			}

            // GetLines already returns an array, so the repeated Sum and Select passes below do
            // not re-run the filtering query.
            var matchedItems = GetLines(context.ParentContext, column.StringConstant, criteria.StringConstant);

            context.SellTotal = matchedItems.Sum(l => l.SellTotal);
            context.SellTotalIncludingTax = matchedItems.Sum(l => l.SellTotalIncludingTax);
            context.TaxAmount = matchedItems.Sum(l => l.TaxAmount);

            // For each spread category, the per-type dictionaries of the matched lines are merged
            // by key. A resource type appears in the result if any matched line has it.
            context.HiddenItemSpread = CombineTotalResourceTypeValues(matchedItems.Select(l => l.HiddenItemSpread.TotalValuePerResourceType));
            context.OverheadSpread = CombineTotalResourceTypeValues(matchedItems.Select(l => l.OverheadSpread.TotalValuePerResourceType));
            context.RiskAndOpportunitySpread = CombineTotalResourceTypeValues(matchedItems.Select(l => l.RiskAndOpportunitySpread.TotalValuePerResourceType));
            context.PreMarginAdjustmentSpread = CombineTotalResourceTypeValues(matchedItems.Select(l => l.PreMarginAdjustmentSpread.TotalValuePerResourceType));
            context.MarginSpread = CombineTotalResourceTypeValues(matchedItems.Select(l => l.MarginSpread.TotalValuePerResourceType));
            context.PostMarginAdjustmentSpread = CombineTotalResourceTypeValues(matchedItems.Select(l => l.PostMarginAdjustmentSpread.TotalValuePerResourceType));
            // Unit and carbon factor quantities are nested per type, so they are merged by helpers
            // on SumFunction rather than by CombineTotalResourceTypeValues.
            context.UnitQuantitiesFromSpreadPerResourceType = SumFunction.CombineResourceTypeUnits(matchedItems.Select(l => l.UnitQuantitiesFromSpreadPerResourceType).ToArray());
            context.CarbonFactorQuantitiesFromSpreadPerResourceType = SumFunction.CombineResourceTypeCarbonFactors(matchedItems.Select(l => l.CarbonFactorQuantitiesFromSpreadPerResourceType).ToArray());

            // This must follow the SellTotal assignment above, since it reads it back. For
            // example, a sell total of 150 against a direct estimated total of 120 gives (150 -
            // 120) / 120 = 0.25. A zero or null estimate gives a null markup, which avoids
            // division by zero.
            var markup = context.CurrentLineDirectCalculationResult.EstimatedTotal == 0 || context.CurrentLineDirectCalculationResult.EstimatedTotal == null
							? null
							: (context.SellTotal - context.CurrentLineDirectCalculationResult.EstimatedTotal)/ context.CurrentLineDirectCalculationResult.EstimatedTotal;
			
			context.EffectiveMarkup = markup;
		}

        #endregion Static Methods

        #region Private Methods

        /// <summary>
        /// This sums values per resource type across dictionaries. For example, {X: 10, Y: 5} and
        /// {X: 3} give {X: 13, Y: 5}. No input dictionaries give an empty result.
        /// </summary>
        private static IDictionary<ResourceType, decimal> CombineTotalResourceTypeValues(IEnumerable<IDictionary<ResourceType, decimal>> resourceTypeTotals)
        {
            // The input is materialised once, reusing it when it is already an array, because it
            // is enumerated again for every key.
            var typeTotals = resourceTypeTotals as IDictionary<ResourceType, decimal>[] ?? resourceTypeTotals.ToArray();

            // Keys are gathered from all inputs and deduplicated, and each is summed only over the
            // dictionaries that contain it, so a missing key counts as absent rather than
            // throwing.
            return typeTotals.SelectMany(i => i.Keys).Distinct().ToDictionary(k => k, v => typeTotals.Where(i => i.ContainsKey(v)).Sum(i => i[v]));
        }

        /// <summary>
        /// This selects spread results of lines whose value in the named user column matches the
        /// criteria. Such a line must not be effectively excluded, a summation or RateOnly, and
        /// must not have a formula flagged ExcludesLineFromOtherFormulas. It must also already have
        /// an entry in AllLineSpreadResultsById.
        /// </summary>
        private static IReadOnlyCollection<IDirectCostScheduleItemSpreadResult> GetLines(
            IDirectCostScheduleSpreadCalculationContext parentContext,
            string columnStringConstant,
            string criteriaStringConstant)
        {
            var matcher = WildcardMatch.CreateCaseSensitiveMatcher(criteriaStringConstant);
            // The AllLineSpreadResultsById check comes before the indexer in the final Select, so
            // that lookup cannot miss. Lines with no value in the column are dropped rather than
            // compared.
            return parentContext.ItemsById.Values
                .Where(line => !line.IsEffectivelyExcluded && !line.IsSummation && line.ItemType != Enums.CostScheduleItemType.RateOnly && (line.CompiledFormula == null || !line.CompiledFormula.ExcludesLineFromOtherFormulas) && parentContext.UserColumnValues.ContainsKey(columnStringConstant) && parentContext.AllLineSpreadResultsById.ContainsKey(line.Id))
                .Select(line => new { line, columnValues = parentContext.UserColumnValues[columnStringConstant] })
                .Where(a => a.columnValues.ContainsKey(a.line.Id) && matcher.IsMatch(a.columnValues[a.line.Id]))
                .Select(a => parentContext.AllLineSpreadResultsById[a.line.Id])
                .ToArray();
        }

        /// <summary>
        /// This yields the cost-estimate escalation values of overhead lines matching the column
        /// criteria. Unlike GetLinesIncludingEffectivelyExcluded, it skips effectively excluded
        /// lines itself and applies no parent rule.
        /// </summary>
        private static IEnumerable<EscalatedResourceValue> GetEscalationResults(
            OverheadCostScheduleItemEscalationCalculationContext context,
            string columnStringConstant,
            string criteriaStringConstant)
        {
            var matcher = WildcardMatch.CreateCaseSensitiveMatcher(criteriaStringConstant);

            // The column is indexed directly, so callers must have confirmed the key exists; the
            // Function overloads do this before calling.
            var columnValues = context.ParentContext.UserColumnValues[columnStringConstant];

            // The sequence is deferred and re-runs on every enumeration, which is why the callers
            // materialise it.
            return context.ParentContext.OverheadItemReferencesById.Values
                .Select(r => r.ItemResult)
                .Where(line => !line.IsEffectivelyExcluded && !line.IsSummation && line.ItemType != Enums.CostScheduleItemType.RateOnly && line.Quantity.HasValue && (line.CompiledFormula == null || !line.CompiledFormula.ExcludesLineFromOtherFormulas))
                .Where(line => columnValues.ContainsKey(line.Id) && matcher.IsMatch(columnValues[line.Id]))
                .Select(l => new { l, EscalationResult = context.ParentContext.ScheduleItemEscalatedValues.ContainsKey(l.Id) ? context.ParentContext.ScheduleItemEscalatedValues[l.Id] : null })
                .WithoutNullElements(e => e.EscalationResult)
                .Select(e => e.EscalationResult.CostEstimateResourceEscalationValues);
        }

        /// <summary>
        /// This is the direct-schedule twin of the overhead overload above. It reads
        /// DirectItemReferencesById and applies identical filters.
        /// </summary>
        private static IEnumerable<EscalatedResourceValue> GetEscalationResults(
            DirectCostScheduleItemEscalationCalculationContext context,
            string columnStringConstant,
            string criteriaStringConstant)
        {
            var matcher = WildcardMatch.CreateCaseSensitiveMatcher(criteriaStringConstant);

            var columnValues = context.ParentContext.UserColumnValues[columnStringConstant];

            // Lines must have a Quantity value, be neither summation nor RateOnly, not be
            // effectively excluded, and not carry an excluding formula before their column value
            // is tested.
            return context.ParentContext.DirectItemReferencesById.Values
                .Select(r => r.ItemResult)
                .Where(line => !line.IsEffectivelyExcluded && !line.IsSummation && line.ItemType != Enums.CostScheduleItemType.RateOnly && line.Quantity.HasValue && (line.CompiledFormula == null || !line.CompiledFormula.ExcludesLineFromOtherFormulas))
                .Where(line => columnValues.ContainsKey(line.Id) && matcher.IsMatch(columnValues[line.Id]))
                .Select(l => new { l, EscalationResult = context.ParentContext.ScheduleItemEscalatedValues.ContainsKey(l.Id) ? context.ParentContext.ScheduleItemEscalatedValues[l.Id] : null })
                .WithoutNullElements(e => e.EscalationResult)
                .Select(e => e.EscalationResult.CostEstimateResourceEscalationValues);
        }

        /// <summary>
        /// The per-type keys are kept and only their values are zeroed, so the set of resource
        /// types a line reports does not change. ResourceUsage is cleared as well.
        /// </summary>
        private static void ClearCurrentLineValues(ICostScheduleItemCalculationResult currentLine)
        {
            // Both item overloads call this only on the missing-column path, where the line must
            // end up with no usage and zero totals.
            if (currentLine == null)
            {
                throw new ArgumentNullException(nameof(currentLine));
            }

            currentLine.CostEstimateResourceUsage.Clear();
            currentLine.ResourceUsage.Clear();

            // Carbon factor maps are replaced with new empty dictionaries instead of being cleared
            // in place.
            currentLine.CarbonFactorUsage = new Dictionary<Guid, decimal>();
            currentLine.CombinedCarbonFactorUsage = new Dictionary<Guid, decimal>();

            // The keys are copied to an array first, so the dictionary is not written to while its
            // key collection is being enumerated.
            currentLine.ResourceTypeTotals.Keys.ToArray().ForEach(resourceType => currentLine.ResourceTypeTotals[resourceType] = 0);
        }

        /// <summary>
        /// This rebuilds the current line's resource figures as the aggregate of the matched
        /// results, replacing whatever it held before.
        /// </summary>
        private static void UpdateCurrentLineValues(
            ICostScheduleItemCalculationResult currentLine,
            IReadOnlyCollection<ICostScheduleItemCalculationResult> costScheduleItemCalculationResults,
            IDictionary<Guid, IResourceCalculationResultSummary> calculatedResourcesById)
        {
            if (currentLine == null)
            {
                throw new ArgumentNullException(nameof(currentLine));
            }

            if (costScheduleItemCalculationResults == null)
            {
                throw new ArgumentNullException(nameof(costScheduleItemCalculationResults));
            }

            // Both usage collections are cleared before adding, so repeated calculation of the
            // same line does not accumulate earlier sums.
            currentLine.CostEstimateResourceUsage.Clear();
            currentLine.ResourceUsage.Clear();

            // Only each matched line's CostEstimateResourceUsage is collected, and that same set
            // is added into both the current line's cost-estimate usage and its ResourceUsage.
            var resourceUsages = costScheduleItemCalculationResults.Select(r => r.CostEstimateResourceUsage).ToArray();
            currentLine.CostEstimateResourceUsage.AddQuantities(resourceUsages, 1);
            currentLine.ResourceUsage.AddQuantities(resourceUsages, 1);

            // Only types already keyed on the current line are summed; other types on matched
            // lines are ignored. Each matched result's ResourceTypeCostEstimateTotals is indexed
            // by every such key, so each must contain all of them. An empty match set sets every
            // total to 0.
            currentLine.ResourceTypeTotals.Keys.ToArray().ForEach(
                resourceType => currentLine.ResourceTypeTotals[resourceType] = costScheduleItemCalculationResults.Sum(r => r.ResourceTypeCostEstimateTotals[resourceType]));

            // Carbon factor usage is derived from the usage collections just rebuilt, so this must
            // stay after the AddQuantities calls.
            currentLine.CarbonFactorUsage = RelativeSumFunction.CarbonFactorCalculator.CalculateItemUsage(currentLine.CostEstimateResourceUsage, calculatedResourcesById);
            currentLine.CombinedCarbonFactorUsage = RelativeSumFunction.CarbonFactorCalculator.CalculateItemUsage(currentLine.ResourceUsage, calculatedResourcesById);
        }

        /// <summary>
        /// This decides whether a line counts based on its immediate effective parent only;
        /// grandparents are not checked.
        /// </summary>
        private static bool ItemIsIncludedBasedOnParentItem(ICostScheduleItem item, IEnumerable<ICostScheduleItem> items)
        {
            // An empty parent Id means the line has no parent and is always included.
            if (item.EffectiveParentId == Guid.Empty)
            {
                return true;
            }

            // The parent is found by linear search, so the line queries scale with the square of
            // the item count. An Id missing from the collection excludes the line.
            var parent = items.FirstOrDefault(i => i.Id == item.EffectiveParentId);
            // If the item is specifically point to a parent, only add it into the total when the parent is not excluded and is not a header
            return parent != null && !parent.ExcludedFromProject && parent.ItemType != Enums.CostScheduleItemType.RateOnly;
        }

        /// <summary>
        /// This returns direct line references that match the column criteria and pass the
        /// structural and parent filters. Effectively excluded lines are left in for the caller to
        /// filter.
        /// </summary>
        private static IEnumerable<CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> GetLinesIncludingEffectivelyExcluded(
            IDirectCostScheduleCalculationContext context,
            string columnStringConstant,
            string criteriaStringConstant)
        {
            var matcher = WildcardMatch.CreateCaseSensitiveMatcher(criteriaStringConstant);
            // The items are materialised once so each parent lookup scans an array rather than
            // re-enumerating ItemsById.
            var itemsCollection = context.ItemsById.Values.ToArray();

            // References without an ItemResult are dropped first, because every later filter reads
            // it. The match uses the reference's ItemId against the column values.
            return context.ItemReferencesById.Values
                .WithoutNullElements(i => i.ItemResult)
                .Where(item => !item.ItemResult.IsSummation && item.ItemResult.ItemType != Enums.CostScheduleItemType.RateOnly && item.ItemResult.Quantity.HasValue && (item.ItemResult.CompiledFormula == null || !item.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas) && ItemIsIncludedBasedOnParentItem(item.Item, itemsCollection) && context.UserColumnValues.ContainsKey(columnStringConstant))
                .Select(item => new { item, columnValues = context.UserColumnValues[columnStringConstant] })
                .Where(line => line.columnValues.ContainsKey(line.item.ItemId) && matcher.IsMatch(line.columnValues[line.item.ItemId]))
                .Select(t => t.item);
        }

        /// <summary>
        /// This is the overhead twin of the direct overload above, with the same filters, parent
        /// rule and deferred evaluation.
        /// </summary>
        private static IEnumerable<CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> GetLinesIncludingEffectivelyExcluded(
            IOverheadCostScheduleCalculationContext context,
            string columnStringConstant,
            string criteriaStringConstant)
        {
            var matcher = WildcardMatch.CreateCaseSensitiveMatcher(criteriaStringConstant);
            var itemsCollection = context.ItemsById.Values.ToArray();

            return context.ItemReferencesById.Values
                .WithoutNullElements(i => i.ItemResult)
                .Where(item => !item.ItemResult.IsSummation && item.ItemResult.ItemType != Enums.CostScheduleItemType.RateOnly && item.ItemResult.Quantity.HasValue && (item.ItemResult.CompiledFormula == null || !item.ItemResult.CompiledFormula.ExcludesLineFromOtherFormulas) && ItemIsIncludedBasedOnParentItem(item.Item, itemsCollection) && context.UserColumnValues.ContainsKey(columnStringConstant))
                .Select(item => new { item, columnValues = context.UserColumnValues[columnStringConstant] })
                .Where(line => line.columnValues.ContainsKey(line.item.ItemId) && matcher.IsMatch(line.columnValues[line.item.ItemId]))
                .Select(t => t.item);
        }

        #endregion Private Methods
    }
}
