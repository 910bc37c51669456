/*
 * Builds the series definitions the cash flow graph plots for the selected graph type.
 * CompileDisplayItems drives the flow. InitializeDisplayItems picks one Implement method from
 * Current.GraphType, and that method replaces DisplayItems and LabelDataDescription; a
 * historical-cost request then overwrites both with the historical set. Each GraphDisplayItem
 * pairs a selector over a CalculatedCashFlowDailyResultDto with a label, color category and line
 * style. The main list and a separate cumulative cost list are then merged by color category or
 * name, and ContainsDisplayItem searches both lists by DataSeriesType.
 */
using DevExpress.Mvvm.Native;
using DevExpress.Printing.Native;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.ViewModels.Graphing;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Models.CashFlowScenarios.CashFlowGraphViewModels;
using Calretec.ExpertEstimation.Modules.Reports.BaseNode;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.CashFlowGraph
{
    public partial class CashFlowOptionsModel : GraphOptionsModel
    {
        /// <summary>
        /// Gives a series label for each of the five resource types. Only ImplementGraphCostItems
        /// reads it, through the indexer, so a resource type without an entry here would throw
        /// KeyNotFoundException when that graph is built.
        /// </summary>
        private Dictionary<ResourceType, string> graphSeriesLabels = new()
        {
            { ResourceType.Labour, Labels.CashFlowGraphSeriesLabor },
            { ResourceType.Plant, Labels.CashFlowGraphSeriesEquipment },
            { ResourceType.Material, Labels.CashFlowGraphSeriesMaterial },
            { ResourceType.Other, Labels.CashFlowGraphSeriesOther },
            { ResourceType.Subcontract, Labels.CashFlowGraphSeriesSubContract }
        };

        /// <summary>
        /// Called first by CompileDisplayItems, so every compile rebuilds the display items from
        /// the current graph type. The previous list is not kept.
        /// </summary>
        private void InitializeDisplayItems()
        {
            // Each branch replaces both DisplayItems and LabelDataDescription. A CashFlowGraphType
            // without a case here throws CalretecException, so a new graph type must be added to
            // this switch.
            switch (Current.GraphType)
            {
                case CashFlowGraphType.Cost:
                    ImplementGraphCostItems();
                    break;
                case CashFlowGraphType.Income:
                    ImplementGraphIncomeItems();
                    break;
                case CashFlowGraphType.CostIncome:
                    ImplementGraphCostIncomeItems();
                    break;
                case CashFlowGraphType.CostIncomeHistorical:
                    ImplementGraphCostIncomeHistoricalItems();
                    break;
                case CashFlowGraphType.CumulativeCost:
                    ImplementGraphCumulativeCostItems();
                    break;
                case CashFlowGraphType.Progress:
                    ImplementGraphProgressItems();
                    break;
                case CashFlowGraphType.CostProgress:
                    // CostProgress has no method of its own. It reuses the cost-versus-income
                    // series with a second axis, which also changes the label text built in
                    // ImplementGraphCostIncomeItems.
                    ImplementGraphCostIncomeItems(showMultipleAxis: true);
                    break;
                case CashFlowGraphType.ProjectedIncomeProfit:
                    ImplementProjectedIncomeProfitItems();
                    break;
                case CashFlowGraphType.ProjectedIncomeProfitByCost:
                    // Passing true switches the two cost series to EstimateCost instead of the
                    // summed resource and escalation totals.
                    ImplementProjectedIncomeProfitItems(true);
                    break;
                case CashFlowGraphType.BurnRate:
                    ImplementGraphBurnRateItems();
                    break;
                default:
                    // Reached for any graph type not listed above, before DisplayItems is touched,
                    // so the earlier list stays in place when this throws.
                    throw new CalretecException($"{Current.GraphType.ToString()} cash flow graph not configured.");
            }
        }
        /// <summary>
        /// Builds the cumulative list in two groups of six, incurred and escalation. Each group has
        /// the five per-resource-type series with labels hidden (DataVisability.None) and then a
        /// labelled total. A final series holds the advanced deferred cost. The six entries in each
        /// group share one name, and the cumulative merge in CompileDisplayItems looks for exactly
        /// that kind of shared name.
        /// </summary>
        private void InitializeCumulativeCostItems()
        {
            // The list is replaced on each call rather than appended to, so repeated compiles
            // never collect duplicate series.
            CumulativeDisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
                new("Incurred Costs", r => r.IncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Labour), null, labelDataVisability: DataVisability.None),
                new("Incurred Costs", r => r.IncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Plant), null, labelDataVisability: DataVisability.None),
                new("Incurred Costs", r => r.IncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Material), null, labelDataVisability: DataVisability.None),
                new("Incurred Costs", r => r.IncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other), null, labelDataVisability: DataVisability.None),
                new("Incurred Costs", r => r.IncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Subcontract), null, labelDataVisability: DataVisability.None),
                new("Incurred Costs", r => r.IncurredResourceTypeTotals.Sum(rt => rt.Value), null),

                new("Escalations", r => r.EscalationIncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Labour), null, labelDataVisability: DataVisability.None),
                new("Escalations", r => r.EscalationIncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Plant), null, labelDataVisability: DataVisability.None),
                new("Escalations", r => r.EscalationIncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Material), null, labelDataVisability: DataVisability.None),
                new("Escalations", r => r.EscalationIncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other), null, labelDataVisability: DataVisability.None),
                new("Escalations", r => r.EscalationIncurredResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Subcontract), null, labelDataVisability: DataVisability.None),
                new("Escalations", r => r.EscalationIncurredResourceTypeTotals.Sum(rt => rt.Value), null),

                new("Adv. Deferred Cost", r => r.AdvancedDeferredCost, null)
            };
        }
        /// <summary>
        /// Produces eight series: five dotted per-resource-type cost lines, a solid total, a dashed
        /// advanced deferred cost, and a dotted total cost. For example, Labour 300 and Plant 200
        /// with the other types absent give Total 500. With AdvancedDeferredCost 20, TotalCost is
        /// 520.
        /// </summary>
        private void ImplementGraphCostItems(bool showMultipleAxis = false)
        {
            // The template holds a Lambda token. Only that token is swapped, so the rest of the
            // wording stays as the template has it.
            string labelContent = Labels.VsLambdaCost;
            // With showMultipleAxis the token becomes the cost label, otherwise the dollars label.
            // The switch in InitializeDisplayItems calls this method with the default of false.
            LabelDataDescription = showMultipleAxis ? labelContent.Replace(Labels.Lambda, Labels.cost) : labelContent.Replace(Labels.Lambda, Labels.dollars);
            // GetValueOrDefault means a resource type missing from ResourceTypeTotals plots as the
            // default value, zero for numeric totals, instead of throwing.
            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
                new (progress => progress.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Labour), null, graphSeriesLabels[Enums.ResourceType.Labour]) {
                    // Every per-type line is dotted. The Total line sets no LineDashType, so it
                    // takes whatever the item class defaults to, which keeps it visually apart
                    // from its parts.
                    ColorCategory = GraphColorCategory.Labor,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Plant), null, graphSeriesLabels[Enums.ResourceType.Plant]) {
                    ColorCategory = GraphColorCategory.Equipment,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Material), null, graphSeriesLabels[Enums.ResourceType.Material]) {
                    ColorCategory = GraphColorCategory.Material,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other), null, graphSeriesLabels[Enums.ResourceType.Other]) {
                    ColorCategory = GraphColorCategory.Other,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Subcontract), null, graphSeriesLabels[Enums.ResourceType.Subcontract]) {
                    ColorCategory = GraphColorCategory.SubContract,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.ResourceTypeTotals.Sum(rt => rt.Value), null, Labels.Total) {
                    ColorCategory = GraphColorCategory.CostTotal
                },
                new (progress => progress.AdvancedDeferredCost, null, Labels.AdvancedDeferredCost) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dash
                },
                new (progress => progress.ResourceTypeTotals.Sum(rt => rt.Value) + progress.AdvancedDeferredCost,
                    null, Labels.TotalCost) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
                }
            };
        }
        /// <summary>
        /// Produces six income series. Claim income is dashed and is the only series that can move
        /// to a second axis. Total income is solid, and the accrued and advanced deferred variants
        /// are dashed or dotted.
        /// </summary>
        private void ImplementGraphIncomeItems(bool showMultipleAxis = false)
        {
            string labelContent = Labels.VsLambdaIncome;
            // The same Lambda substitution as the cost graph, using the incomes label when a
            // second axis is shown and the dollars label otherwise.
            LabelDataDescription = showMultipleAxis ? labelContent.Replace(Labels.Lambda, Labels.incomes) : labelContent.Replace(Labels.Lambda, Labels.dollars);
            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
                new (progress => progress.ClaimIncome,
                    null, Labels.ClaimIncome) {
                    // Only this first series carries the ShowMultipleAxis flag, so in multi-axis
                    // mode claim income is the one that gets its own axis.
                    ColorCategory = GraphColorCategory.Income,
                    LineDashType = LineDashType.Dash,
                    ShowMultipleAxis = showMultipleAxis
                },
                new (progress => progress.TotalIncome,
                    null, Labels.TotalIncome) {
                    ColorCategory = GraphColorCategory.IncomeTotal
                },
                new (progress => progress.AccruedIncome,
                    null, Labels.AccruedIncome) {
                    ColorCategory = GraphColorCategory.Accrued,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.ClaimAdvancedDeferredIncome,
                    null, Labels.ClaimAdvancedDeferredIncome) {
                    ColorCategory = GraphColorCategory.AdvancedDeferred,
                    LineDashType = LineDashType.Dash
                },
                new(progress => progress.AdvancedDeferredIncome,
                    null, Labels.AdvancedDeferredIncome) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.AccruedAdvancedDeferredIncome,
                    null, Labels.AccruedAdvancedDeferredIncome) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
                }
            };
        }
        /// <summary>
        /// Combines income and cost series and adds two profit lines. Profit is TotalIncome minus
        /// the summed resource totals. The second profit line adds AdvancedDeferredIncome to income
        /// and AdvancedDeferredCost to cost. For example, income 1000, costs 500, deferred income
        /// 50 and deferred cost 20 give Profit 500 and ProfitIncludingAdvancedDeferred (1050 − 520)
        /// = 530.
        /// </summary>
        private void ImplementGraphCostIncomeItems(bool showMultipleAxis = false)
        {
            string labelContent = Labels.CostVsIncome;
            // Two replacements in order: the Cost token first, then the Lambda token. In
            // multi-axis mode (CostProgress) they become the lower-case dollars and incomes
            // labels; otherwise both become the dollars label.
            LabelDataDescription = showMultipleAxis
                ? labelContent.Replace(Labels.Cost, Labels.dollarsLower).Replace(Labels.Lambda, Labels.incomes)
                : labelContent.Replace(Labels.Cost, Labels.dollars).Replace(Labels.Lambda, Labels.dollars);

            // Unlike ImplementGraphIncomeItems, this set has no accrued series and gives
            // ClaimAdvancedDeferredIncome no dash type.
            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
                new (progress => progress.ClaimIncome,
                    null, Labels.ClaimIncome) {
                    // As in the income graph, claim income is the only series that honours
                    // showMultipleAxis.
                    ColorCategory = GraphColorCategory.Income,
                    LineDashType = LineDashType.Dash,
                    ShowMultipleAxis = showMultipleAxis
                },
                new (progress => progress.TotalIncome,
                    null, Labels.TotalIncome) {
                    ColorCategory = GraphColorCategory.IncomeTotal
                },
                new (progress => progress.ClaimAdvancedDeferredIncome,
                    null, Labels.ClaimAdvancedDeferredIncome) {
                    ColorCategory = GraphColorCategory.AdvancedDeferred
                },
                new (progress => progress.AdvancedDeferredIncome,
                    null, Labels.AdvancedDeferredIncome) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.ResourceTypeTotals.Sum(rt => rt.Value),
                    null, Labels.TotalCost) {
                    ColorCategory = GraphColorCategory.CostTotal,
                },
                 new (progress => progress.TotalIncome - progress.ResourceTypeTotals.Sum(t => t.Value), null,
                   Labels.Profit) {
                    ColorCategory = GraphColorCategory.Profit
                },
                 new (progress => progress.TotalIncome + progress.AdvancedDeferredIncome - (progress.ResourceTypeTotals.Sum(i => i.Value) + progress.AdvancedDeferredCost), null,
                   Labels.ProfitIncludingAdvancedDeferred) {
                    // The deferred-inclusive profit is neutral and dotted so that it reads as a
                    // variant of the solid Profit line above it.
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
            }
            };
        }
        /// <summary>
        /// Used both for the CostIncomeHistorical graph type and as the override when
        /// CompileDisplayItems is asked for historical cost. It has twelve series. Its profit lines
        /// use AccruedResourceTypeTotals rather than ResourceTypeTotals. For example, AccruedIncome
        /// 800 with accrued costs 450 gives Profit 350. Adding AccruedAdvancedDeferredIncome 40
        /// gives 390 for the second Profit line.
        /// </summary>
        private void ImplementGraphCostIncomeHistoricalItems()
        {
            // This label is fixed. There is no token substitution, because this graph never
            // switches its axis label.
            LabelDataDescription = Labels.VsDollars;

            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {

                new (progress => progress.AccruedIncome,
                    null, Labels.AccruedIncome)
                {
                    // The accrued series use the Accrued and AdvancedDeferred categories. These
                    // are the categories the historical merge check in CompileDisplayItems looks
                    // for.
                    ColorCategory = GraphColorCategory.Accrued
                },
                new (progress => progress.AccruedAdvancedDeferredIncome,
                    null, Labels.AccruedAdvancedDeferredIncome)
                {
                    ColorCategory = GraphColorCategory.AdvancedDeferred
                },

                new (progress => progress.ClaimIncome,
                    null, Labels.ClaimIncome) {
                    ColorCategory = GraphColorCategory.Income,
                    LineDashType = LineDashType.Dash
                },
                new (progress => progress.TotalIncome,
                    null, Labels.TotalIncome) {
                    ColorCategory = GraphColorCategory.IncomeTotal
                },
                new (progress => progress.ClaimAdvancedDeferredIncome,
                    null, Labels.ClaimAdvancedDeferredIncome) {
                    ColorCategory = GraphColorCategory.AdvancedDeferred,
                    LineDashType = LineDashType.Dash
                },
                new (progress => progress.AdvancedDeferredIncome,
                    null, Labels.AdvancedDeferredIncome) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
                },
                new (progress => progress.AccruedIncome - progress.AccruedResourceTypeTotals.Sum(t => t.Value), null,
                  Labels.Profit) {
                    ColorCategory = GraphColorCategory.Profit
                },
                 new (progress => progress.ClaimIncome + progress.ClaimAdvancedDeferredIncome, null,
                     Labels.ClaimProfit) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot,
                    ShowMultipleAxis = true,
                    MultipleAxisReferenceItemName = Labels.ClaimProfit
                },
                 new (progress => progress.AccruedIncome + progress.AccruedAdvancedDeferredIncome, null,
                     Labels.AccruedProfit) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot,
                    ShowMultipleAxis = true,
                    MultipleAxisReferenceItemName = Labels.ClaimProfit
                },
                 new (progress => progress.TotalIncome + progress.AdvancedDeferredIncome, null,
                     Labels.TotalIncome) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot,
                    ShowMultipleAxis = true,
                    MultipleAxisReferenceItemName = Labels.ClaimProfit
                },
                 new (progress => progress.AccruedIncome + progress.AccruedAdvancedDeferredIncome - progress.AccruedResourceTypeTotals.Sum(i => i.Value), null,
                   Labels.Profit) {
                    ColorCategory = GraphColorCategory.Profit
                },
                 new (progress => progress.TotalIncome + progress.AdvancedDeferredIncome - (progress.ResourceTypeTotals.Sum(i => i.Value) + progress.AdvancedDeferredCost), null,
                   Labels.ProfitIncludingAdvancedDeferred) {
                    // The last entry repeats the deferred-inclusive profit formula from the
                    // cost-versus-income graph, so both graphs show the same value for the same
                    // day.
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
            }
            };
        }
        /// <summary>
        /// Plots escalation and base-plus-escalation cost per resource type. It has fourteen
        /// series: five escalation lines and their total, five combined lines and their total, the
        /// advanced deferred cost, and a grand total. For example, Labour 300 with Labour
        /// escalation 15 plots 315. A combined total of 530 with AdvancedDeferredCost 20 gives a
        /// grand total of 550.
        /// </summary>
        private void ImplementGraphCumulativeCostItems()
        {
            string labelContent = Labels.VsLambdaCost;
            LabelDataDescription = labelContent.Replace(Labels.Lambda, Labels.dollars);
            // None of these items gets a label argument, unlike the cost graph, which takes its
            // labels from graphSeriesLabels.
            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
                new (item => item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Labour))
                {
                    // All five per-type escalation lines share the Escalation category and the
                    // dotted style; only the escalation total is solid.
                    ColorCategory = GraphColorCategory.Escalation,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Plant))
                {
                    ColorCategory = GraphColorCategory.Escalation,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Material))
                {
                    ColorCategory = GraphColorCategory.Escalation,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other))
                {
                    ColorCategory = GraphColorCategory.Escalation,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Subcontract))
                {
                    ColorCategory = GraphColorCategory.Escalation,
                    LineDashType = LineDashType.Dot
                },

                new (item => item.EscalationResourceTypeTotals.Values.Sum())
                {
                    ColorCategory = GraphColorCategory.Escalation
                },

                new (item => item.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Labour) + item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Labour))
                {
                    ColorCategory = GraphColorCategory.Labor,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Plant) + item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Plant))
                {
                    ColorCategory = GraphColorCategory.Equipment,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Material) + item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Material))
                {
                    ColorCategory = GraphColorCategory.Material,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other) + item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Other))
                {
                    ColorCategory = GraphColorCategory.Other,
                    LineDashType = LineDashType.Dot
                },
                new (item => item.ResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Subcontract) + item.EscalationResourceTypeTotals.GetValueOrDefault(Enums.ResourceType.Subcontract))
                {
                    ColorCategory = GraphColorCategory.SubContract,
                    LineDashType = LineDashType.Dot
                },

                new (item => item.ResourceTypeTotals.Values.Sum() + item.EscalationResourceTypeTotals.Values.Sum())
                {
                    ColorCategory = GraphColorCategory.CostTotal
                },
                new (item => item.AdvancedDeferredCost)
                {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dash
                },
                new (item => item.ResourceTypeTotals.Sum(rt => rt.Value) + item.EscalationResourceTypeTotals.Sum(rt => rt.Value) + item.AdvancedDeferredCost) {
                    ColorCategory = GraphColorCategory.Neutral,
                    LineDashType = LineDashType.Dot
                }
            };
        }
        /// <summary>
        /// Three percentage series. Each selector multiplies by 100, so a PercentComplete of 0.25
        /// plots as 25, matching the Percent axis label.
        /// </summary>
        private void ImplementGraphProgressItems()
        {
            LabelDataDescription = Labels.Percent;

            // PercentCostComplete and EstimateCompleteness both use the Good category, so they
            // share a color and differ only in the values they plot.
            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
               new (item => item.PercentComplete * 100) {
                   ColorCategory = GraphColorCategory.Progress
               },
               new (item => item.PercentCostComplete * 100) {
                   ColorCategory = GraphColorCategory.Good
               },
               new (item => item.EstimateCompleteness * 100) {
                   ColorCategory = GraphColorCategory.Good
               },
           };
        }
        /// <summary>
        /// A single smoothed series adding BurnRate and FutureBurnRate for each day. For example,
        /// 120 plus 0 plots 120 dollars per day.
        /// </summary>
        private void ImplementGraphBurnRateItems()
        {
            LabelDataDescription = Labels.DollarsPerDay;

            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
                new (item => item.BurnRate + item.FutureBurnRate) {
                    // The point label is taken from item.GetGraphValue for the point, not from the
                    // selector above.
                    GetLabelValue = (point, item) => item.GetGraphValue(point),
                    ColorCategory = GraphColorCategory.BurnRate,
                    UseSmoothBezierLine  = true
                }
            };
        }
        /// <summary>
        /// Four series: projected revenue, projected profit, a cost line and a cost-with-deferred
        /// line. In the default mode the cost line sums resource and escalation totals (500 + 30 =
        /// 530), and the last line adds AdvancedDeferredCost (20) for 550. In by-cost mode both
        /// lines show EstimateCost.
        /// </summary>
        private void ImplementProjectedIncomeProfitItems(bool estimateCompleteByCost = false)
        {
            LabelDataDescription = Labels.VsDollars;

            // The flag is captured by the lambdas, so the mode is fixed when the list is built.
            // Rebuilding the list is the only way to change it.
            DisplayItems = new List<GraphDisplayItem<CalculatedCashFlowDailyResultDto>>
            {
                new (item => item.CalculatedEstimateRevenue) {
                    // Profit is CalculatedEstimateRevenue minus
                    // CalculatedEstimateCostIncludingAdvancedDeferredCost; for example, 1000 − 600
                    // plots 400.
                    ColorCategory = GraphColorCategory.IncomeTotal
                },
                new (item => item.CalculatedEstimateRevenue - (item.CalculatedEstimateCostIncludingAdvancedDeferredCost)) {
                    ColorCategory = GraphColorCategory.Profit
                },
                new (item => !estimateCompleteByCost ? item.ResourceTypeTotals.Sum(rt => rt.Value) + item.EscalationResourceTypeTotals.Sum(rt => rt.Value) : item.EstimateCost) {
                    ColorCategory = GraphColorCategory.CostTotal
                },
                new (item => !estimateCompleteByCost ? item.ResourceTypeTotals.Sum(rt => rt.Value) + item.EscalationResourceTypeTotals.Sum(rt => rt.Value) + item.AdvancedDeferredCost : item.EstimateCost)
            };
        }
        /// <summary>
        /// Returns true if either list holds an item of the given DataSeriesType. DisplayItems must
        /// already be built, because only CumulativeDisplayItems is checked for null, and it stays
        /// null until a compile has run.
        /// </summary>
        public bool ContainsDisplayItem(DataSeriesType progressDataSeriesType)
        {
            // The main list is searched first; the cumulative list is searched only when the main
            // list has no match and the cumulative list exists.
            return DisplayItems.Any(item => item.DataSeriesType == progressDataSeriesType) ||
                (CumulativeDisplayItems != null && CumulativeDisplayItems.Any(item => item.DataSeriesType == progressDataSeriesType));
        }
        /// <summary>
        /// Set in CompileDisplayItems from the main list after it is rebuilt and before it is
        /// merged.
        /// </summary>
        private bool doHistoricalItemsRequireMerging;
        /// <summary>
        /// Set in CompileDisplayItems, and the only thing that decides whether the cumulative list
        /// gets merged.
        /// </summary>
        private bool doCumulativeItemsRequireMerging;
        /// <summary>
        /// Order matters. The main items are built, optionally replaced by the historical set,
        /// checked, then merged. Only then is the cumulative list rebuilt, checked and
        /// conditionally merged. An unconfigured graph type still throws here even when
        /// historicalCost is true, because the switch runs first.
        /// </summary>
        private void CompileDisplayItems(bool historicalCost)
        {
            // Also sets LabelDataDescription, which the historical override then replaces with its
            // own fixed label.
            InitializeDisplayItems();
            // The historical set replaces the graph-type set outright; nothing from the first
            // build survives.
            if (historicalCost)
                ImplementGraphCostIncomeHistoricalItems();
            // DistinctBy keeps the first item for each color category. ConnectedBy is then applied
            // to the Income→AdvancedDeferred and Accrued→Accrued pairs. The flag is true only when
            // more than one element comes back.
            doHistoricalItemsRequireMerging = DisplayItems.DistinctBy(d => d.ColorCategory)
                .ConnectedBy((a, b) =>
                    (a.ColorCategory == GraphColorCategory.Income && b.ColorCategory == GraphColorCategory.AdvancedDeferred)
                    || (a.ColorCategory == GraphColorCategory.Accrued && b.ColorCategory == GraphColorCategory.Accrued)).Count() > 1;
            // This merge runs whatever the flag above says. It uses the class's
            // CostVsIncomeMergeRule and CostVsIncomeMergeMapper, and the merged result replaces
            // the list.
            DisplayItems = DisplayItems.MergeDisplayItems(CostVsIncomeMergeRule, CostVsIncomeMergeMapper);

            // The cumulative list is rebuilt on every compile, whatever the graph type or
            // historicalCost.
            InitializeCumulativeCostItems();
            // The same distinct-then-connect test, here for a Cost item followed by an Escalation
            // item.
            doCumulativeItemsRequireMerging = CumulativeDisplayItems.DistinctBy(d => d.ColorCategory)
                .ConnectedBy((a, b) =>
                    a.ColorCategory == GraphColorCategory.Cost && b.ColorCategory == GraphColorCategory.Escalation).Count() > 1;
            // The merge key keeps each Pool series' own color category and groups every other
            // series under Neutral. The merge combines Pool descriptors whose Name also belongs to
            // another descriptor, which is the case for the shared "Incurred Costs" and
            // "Escalations" names.
            if (doCumulativeItemsRequireMerging)
                CumulativeDisplayItems = CumulativeDisplayItems.MergeDisplayItems(
                    cumulativeItem => cumulativeItem.DataSeriesType == DataSeriesType.Pool ? cumulativeItem.ColorCategory : GraphColorCategory.Neutral,
                    descriptors => descriptors.Merge(i => i.DataSeriesType == DataSeriesType.Pool && descriptors.Any(f => f != i && f.Name == i.Name)));
        }
        
    }
}
