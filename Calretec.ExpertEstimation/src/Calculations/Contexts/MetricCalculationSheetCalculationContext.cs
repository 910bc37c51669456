/*
 * Gathers everything a metric sheet's formulas may read into one object. That covers cost totals
 * with their per-resource-type splits, quantities, resource models and results, usage per schedule
 * item, user-defined column names, cost schedule item models and code sets. The constructor takes
 * all of these at once and keeps the caller's own collection objects, except the lines and code
 * sets, which it copies into a new list and a new dictionary. Line contexts reach this object
 * through their parent context to resolve variables, find earlier lines by number and share the
 * resource usage cache. Afterwards, only the calculated metric result, calendar totals, formula
 * executor and preadjustments split can be changed, and messages keep accumulating in the caller's
 * list.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
    using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
    using Calretec.ExpertEstimation.Calculations.Contexts.Modules;
    using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
    using Calretec.ExpertEstimation.Dtos.CodeSets;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Models.Calculation.Metrics;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    /// <summary>
    /// Context for a whole metric sheet that holds the project totals, per-type breakdowns,
    /// resource data and the lines that its formulas can read. It also collects project messages
    /// into the caller's list.
    /// </summary>
    public class MetricCalculationSheetCalculationContext : IMetricCalculationSheetCalculationContext
    {
        /// <summary>
        /// Kept as passed, including null, and nothing checks it against _maximum.
        /// </summary>
        private decimal? _minimum;

        private decimal? _maximum;

        /// <summary>
        /// One cache is shared by every line of the sheet, and each line context wraps it in its
        /// own proxy.
        /// </summary>
        public ResourceUsageCache ResourceUsageCache { get; } = new ResourceUsageCache();

        /// <summary>
        /// No argument is null-checked, but metricCalculationSheetCalculationModel and its Lines
        /// must be non-null because Lines is enumerated here at once. codeSets is the only argument
        /// that may be null, though a null entry inside it would throw when its Id is read.
        /// </summary>
        public MetricCalculationSheetCalculationContext(
            Guid contextId,
            Variables variables,
            IMetricCalculationSheetCalculationModel metricCalculationSheetCalculationModel,
            string parentCode,
            decimal? minimum,
            decimal? maximum,
            ProjectMessageSource projectMessageSource,
            IMetricCalculationSheetLineFormulaExecutor lineFormulaExecutor,
            IList<ProjectMessage> projectMessages,
            IDictionary<ResourceType, decimal> directCostTotalsByResourceType,
            decimal directCostTotal,
            IDictionary<ResourceType, decimal> overheadCostTotalsByResourceType,
            decimal overheadCostTotal,
            IDictionary<ResourceType, decimal> hiddenCostTotalsByResourceType,
            decimal hiddenCostTotal,
            IDictionary<ResourceType, decimal> riskAndOpportunitiesTotalsByResourceType,
            decimal riskAndOpportunitiesTotal,
            IDictionary<ResourceType, decimal> preadjustmentsTotalsByResourceType,
            decimal preadjustmentsTotal,
            decimal costTotal,
            decimal marginTotal,
            decimal postadjustmentsTotal,
            decimal provisionalSumsTotal,
            decimal projectTotal,
            IDictionary<Guid, decimal> resourceQuantities,
            IDictionary<string, decimal> unitQuantities,
            IDictionary<Guid, IMetricResourceCalculationModel> resources,
            IDictionary<Guid, IResourceCalculationResultSummary> resourceResults,
            Dictionary<Guid, ResourceUsage> resourceUsagePerScheduleItem,
            Dictionary<Guid, string> userDefinedColumnsById,
            IDictionary<Guid, string> userDefinedResourceColumnsById,
            Dictionary<Guid, IMetricCostScheduleItemCalculationModel> costScheduleItemCalculationModelsById,
            IEnumerable<CodeSetDto> codeSets)

        {
            // _minimum and _maximum are stored but not read anywhere in this class.
            this._minimum = minimum;
            this._maximum = maximum;
            this.ContextId = contextId;
            this.Variables = variables;
            this.ParentCode = parentCode;

            // The lines are copied into a list so lookups by line number see a fixed set even if
            // the model's sequence is lazy.
            this.AllLines = metricCalculationSheetCalculationModel.Lines.ToList();
            this.ProjectMessageSource = projectMessageSource;
            this.LineFormulaExecutor = lineFormulaExecutor;
            this.ProjectMessages = projectMessages;

            // Each per-type dictionary sits beside its scalar total, and nothing checks that they
            // agree. For example, direct cost entries of 100 and 50 with a DirectCostTotal of 140
            // are stored as given.
            this.DirectCostTotalsByResourceType = directCostTotalsByResourceType;
            this.DirectCostTotal = directCostTotal;
            this.OverheadCostTotalsByResourceType = overheadCostTotalsByResourceType;
            this.OverheadCostTotal = overheadCostTotal;
            this.HiddenCostTotalsByResourceType = hiddenCostTotalsByResourceType;
            this.HiddenCostTotal = hiddenCostTotal;
            this.RiskAndOpportunitiesTotalsByResourceType = riskAndOpportunitiesTotalsByResourceType;
            this.RiskAndOpportunitiesTotal = riskAndOpportunitiesTotal;
            this.PreadjustmentsTotalsByResourceType = preadjustmentsTotalsByResourceType;
            this.PreadjustmentsTotal = preadjustmentsTotal;
            // CostTotal, MarginTotal and ProjectTotal are taken as given and not summed from the
            // parts above, so the caller must pass consistent figures.
            this.CostTotal = costTotal;
            this.MarginTotal = marginTotal;
            this.PostadjustmentsTotal = postadjustmentsTotal;
            this.ProvisionalSumsTotal = provisionalSumsTotal;
            this.ProjectTotal = projectTotal;
            // These dictionaries are stored by reference, so later changes the caller makes to
            // them are visible through this context, and changes made here are visible to the
            // caller. The string keys of UnitQuantities use the comparer the caller chose.
            this.ResourceQuantities = resourceQuantities;
            this.UnitQuantities = unitQuantities;
            this.Resources = resources;
            this.ResourceResults = resourceResults;
            // These three parameters are concrete Dictionary types, so the caller must pass a
            // Dictionary and not some other IDictionary implementation.
            this.ResourceUsagePerScheduleItem = resourceUsagePerScheduleItem;
            this.UserDefinedColumnsById = userDefinedColumnsById;
            this.UserDefinedResourceColumnsById = userDefinedResourceColumnsById;
            this.CostScheduleItemCalculationModelsById = costScheduleItemCalculationModelsById;
            // A null codeSets gives an empty map. Duplicate Ids throw from ToDictionary, so code
            // set Ids must be unique.
            this.CodeSetsById = (codeSets ?? Enumerable.Empty<CodeSetDto>()).ToDictionary(cs => cs.Id, cs => cs);
        }

        public Guid ContextId { get; private set; }

        public Variables Variables { get; private set; }

        /// <summary>
        /// The executor has a public setter, so the one given to the constructor can be replaced at
        /// any later point.
        /// </summary>
        public IMetricCalculationSheetLineFormulaExecutor LineFormulaExecutor { get; set; }

        public string ParentCode { get; private set; }

        /// <summary>
        /// This is not set by the constructor and stays null until a caller assigns it.
        /// </summary>
        public ITemplateCalendarCalculatedTotals CalendarTotals { get; set; }

        /// <summary>
        /// Line contexts search this list by LineNumber, using First for LT references and
        /// SingleOrDefault for LU references. A duplicate number therefore makes an LU lookup
        /// throw, while an LT lookup silently takes the earliest match in list order.
        /// </summary>
        public List<IMetricCalculationSheetLineCalculationModel> AllLines { get; private set; }

        public ProjectMessageSource ProjectMessageSource { get; private set; }

        public IList<ProjectMessage> ProjectMessages { get; private set; }

        public IDictionary<ResourceType, decimal> DirectCostTotalsByResourceType { get; private set; }

        public decimal DirectCostTotal { get; private set; }

        public IDictionary<ResourceType, decimal> OverheadCostTotalsByResourceType { get; private set; }

        public decimal OverheadCostTotal { get; private set; }

        public IDictionary<ResourceType, decimal> HiddenCostTotalsByResourceType { get; private set; }

        public decimal HiddenCostTotal { get; private set; }

        public IDictionary<ResourceType, decimal> RiskAndOpportunitiesTotalsByResourceType { get; private set; }

        public decimal RiskAndOpportunitiesTotal { get; private set; }

        /// <summary>
        /// Unlike the other totals, this split has a public setter, so it can be replaced after
        /// construction while PreadjustmentsTotal stays as constructed.
        /// </summary>
        public IDictionary<ResourceType, decimal> PreadjustmentsTotalsByResourceType { get; set; }

        public decimal PreadjustmentsTotal { get; private set; }

        public decimal CostTotal { get; private set; }

        public decimal MarginTotal { get; private set; }

        public decimal PostadjustmentsTotal { get; private set; }

        public decimal ProvisionalSumsTotal { get; private set; }

        public decimal ProjectTotal { get; private set; }

        public IDictionary<Guid, decimal> ResourceQuantities { get; private set; }

        public IDictionary<string, decimal> UnitQuantities { get; private set; }

        /// <summary>
        /// Get-only means the dictionary reference cannot be replaced, but its entries can still be
        /// added or removed through it.
        /// </summary>
        public IDictionary<Guid, IMetricResourceCalculationModel> Resources { get; }

        public IDictionary<Guid, IResourceCalculationResultSummary> ResourceResults { get; private set; }

        public Dictionary<Guid, ResourceUsage> ResourceUsagePerScheduleItem { get; private set; }

        public Dictionary<Guid, string> UserDefinedColumnsById { get; }

        public IDictionary<Guid, string> UserDefinedResourceColumnsById { get; }

        public IDictionary<Guid, CodeSetDto> CodeSetsById { get; }

        /// <summary>
        /// This stays null until SetCalculatedMetricResult is called, and it can be set back to
        /// null.
        /// </summary>
        public decimal? CalculatedMetricResult { get; private set; }

        /// <summary>
        /// A later call overwrites the earlier value without any check, and passing null clears it.
        /// </summary>
        public void SetCalculatedMetricResult(decimal? result)
        {
            this.CalculatedMetricResult = result;
        }

        /// <summary>
        /// Keyed by schedule item Guid like ResourceUsagePerScheduleItem, but nothing checks that
        /// the two maps hold the same keys.
        /// </summary>
        public Dictionary<Guid, IMetricCostScheduleItemCalculationModel> CostScheduleItemCalculationModelsById { get; }

        public void AddProjectMessage(ProjectMessage message)
        {
            // Messages are appended to the list passed in, so the caller sees them without any
            // copy step.
            this.ProjectMessages.Add(message);
        }
    }
}
