/*
 * Bundles the inputs for one cash flow scenario run: daily resource usage, activities, resource
 * results, calendar, message list, claim date resolver, project total, payment models and cost
 * schedule items by id. The abstract base stores them all, and each subclass adds one lookup. The
 * code-based context adds allocation results by code id. The item-based context adds a cost
 * schedule line number per activity, worked out from that activity's first allocation. Two small
 * holder classes pair an item's line number with its calculation and escalation results, plus a
 * spread result for direct items, and the item-based context reads LineNumber through their
 * interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts
{
    /// <summary>
    /// Shared inputs for one cash flow scenario run. The code-based and item-based subclasses add
    /// the lookups their own calculation needs.
    /// </summary>
    public abstract class CashFlowScenarioCalculationContext : ICashFlowScenarioCalculationContext
    {
        /// <summary>
        /// Every argument is stored as given. The only call made here is on the calendar, so a null
        /// calendar throws at once, while a null in any other argument only shows up when that
        /// member is later used.
        /// </summary>
        protected CashFlowScenarioCalculationContext(ProjectScheduledCalculationContext projectCalculationContext, 
            IDictionary<DateTime, ICashFlowResourceUsageDailyResult> resourceUsageResults, 
            ICashFlowScenario scenario, IEnumerable<IActivity> activities, 
            IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults, 
            IHaveScenarioOptions scenarioOptions, ICalendar calendar, 
            IList<ProjectMessage> projectMessages, IProgressClaimDateResolver progressClaimDateResolver, 
            decimal projectTotal, IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> costPaymentProcessingItemCalculationModelsById, 
            IDictionary<Guid, ICostPaymentLagItemCalculationModel> costPaymentLagItemCalculationModelsById,
            IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> directItemsById,
            IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> overheadItemsById,
            Dictionary<DateTime, CashFlowScenarioDailyResult> originalDailyResultsByDate
            )
        {
            // Collections are reference types and are not copied, so the context and the caller
            // share the same dictionaries and lists. A change made on either side is seen on the
            // other.
            ProjectCalculationContext = projectCalculationContext;
            ResourceUsageResults = resourceUsageResults;
            Scenario = scenario;
            Activities = activities;
            CalculatedResourceResults = calculatedResourceResults;
            ScenarioOptions = scenarioOptions;
            Calendar = calendar;
            // Non-working days are read from the calendar once here, so later changes to the
            // calendar are not reflected in this set.
            NonWorkingDays = calendar.GetNonWorkingDays();
            // Because the list is shared, any message added through ProjectMessages ends up in the
            // list the caller passed in.
            ProjectMessages = projectMessages;
            ProgressClaimDateResolver = progressClaimDateResolver;
            // A decimal is copied by value, so this total stays fixed for the life of the context.
            ProjectTotal = projectTotal;
            CostPaymentProcessingItemCalculationModelsById = costPaymentProcessingItemCalculationModelsById;
            CostPaymentLagItemCalculationModelsById = costPaymentLagItemCalculationModelsById;
            // Starts empty for each context, so cached payment dates never carry over between
            // scenario runs. It is keyed by an id and a date.
            PaymentDateCache = new Dictionary<Tuple<Guid, DateTime>, DateTime>();
            DirectItemsById = directItemsById;
            OverheadItemsById = overheadItemsById;
            // The parameter is the concrete Dictionary type but is kept behind the IDictionary
            // property, so callers of the context only see the interface.
            OriginalDailyResultsByDate = originalDailyResultsByDate;
        }
       
        public ProjectScheduledCalculationContext ProjectCalculationContext { get; }

        public IDictionary<DateTime, ICashFlowResourceUsageDailyResult> ResourceUsageResults { get; }

        public ICashFlowScenario Scenario { get; }

        public IEnumerable<IActivity> Activities { get; }

        public IDictionary<Guid, IResourceCalculationResult> CalculatedResourceResults { get; }

        public IHaveScenarioOptions ScenarioOptions { get; }

        public ICalendar Calendar { get; }

        /// <summary>
        /// This is the caller's own list, so it gathers messages from the whole run rather than a
        /// separate copy.
        /// </summary>
        public IList<ProjectMessage> ProjectMessages { get; }

        public IProgressClaimDateResolver ProgressClaimDateResolver { get; }

        /// <summary>
        /// Held as a decimal, so cash flow arithmetic on it keeps exact decimal rounding rather
        /// than binary floating point.
        /// </summary>
        public decimal ProjectTotal { get; }

        public IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> CostPaymentProcessingItemCalculationModelsById { get; }

        public IDictionary<Guid, ICostPaymentLagItemCalculationModel> CostPaymentLagItemCalculationModelsById { get; }

        /// <summary>
        /// A set lookup, so checking whether a date is non-working costs one hash lookup rather
        /// than a scan of the calendar.
        /// </summary>
        public ISet<DateTime> NonWorkingDays { get; }

        /// <summary>
        /// Tuple&lt;Guid, DateTime&gt; compares by value. For example, two separate tuples built
        /// from the same id and 1 March both find the same entry, so a lookup does not need the
        /// original key object.
        /// </summary>
        public IDictionary<Tuple<Guid, DateTime>, DateTime> PaymentDateCache { get; }

        /// <summary>
        /// This property has a public setter, so the lookup can be swapped after construction. The
        /// item-based line numbers were computed from the dictionary given to the constructor, so
        /// swapping it later does not refresh them.
        /// </summary>
        public IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> DirectItemsById { get; set; }

        /// <summary>
        /// The same applies here: replacing this dictionary later has no effect on line numbers
        /// that were already computed in a subclass.
        /// </summary>
        public IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> OverheadItemsById { get; set; }
        /// <summary>
        /// Keyed by calendar date. The code-based constructor fills it from its
        /// cashFlowScenarioDailyResults argument.
        /// </summary>
        public IDictionary<DateTime, CashFlowScenarioDailyResult> OriginalDailyResultsByDate { get; }
    }

    /// <summary>
    /// Adds a lookup of code allocation results on top of the shared inputs, for calculations that
    /// work per code rather than per activity.
    /// </summary>
    public class CodeBasedCashFlowCalculationContext : CashFlowScenarioCalculationContext
    {
        /// <summary>
        /// The parameter order differs from the base: codeAllocationResults sits between
        /// projectMessages and progressClaimDateResolver. The last argument is passed to the base
        /// as its original daily results.
        /// </summary>
        public CodeBasedCashFlowCalculationContext(ProjectScheduledCalculationContext projectCalculationContext, 
            IDictionary<DateTime, ICashFlowResourceUsageDailyResult> resourceUsageResults, 
            ICashFlowScenario scenario, IEnumerable<IActivity> activities, 
            IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults, 
            IHaveScenarioOptions scenarioOptions, ICalendar calendar, IList<ProjectMessage> projectMessages, 
            IEnumerable<ICodeAllocationResult> codeAllocationResults, 
            IProgressClaimDateResolver progressClaimDateResolver, decimal projectTotal, 
            IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> costPaymentProcessingItemCalculationModelsById, 
            IDictionary<Guid, ICostPaymentLagItemCalculationModel> costPaymentLagItemCalculationModelsById,
            IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> directItemsById,
            IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> overheadItemsById, 
            Dictionary<DateTime, CashFlowScenarioDailyResult> cashFlowScenarioDailyResults) : 
            base(projectCalculationContext, resourceUsageResults, scenario, activities, calculatedResourceResults, scenarioOptions, calendar, projectMessages, progressClaimDateResolver, projectTotal, costPaymentProcessingItemCalculationModelsById, costPaymentLagItemCalculationModelsById, directItemsById, overheadItemsById, cashFlowScenarioDailyResults)
        {
            // Keyed by CodeId. If two allocation results share a CodeId, the helper decides what
            // happens; that behaviour is not defined here.
            CodeAllocationResultsPerId = codeAllocationResults.ToDictionaryWithCapacity(r => r.CodeId, r => r);
        }

        /// <summary>
        /// No code here assigns this property, so it stays null unless it is set elsewhere.
        /// </summary>
        public List<Tuple<Guid, Guid>> ResourceAndCategoryFolderIdsWithParentIds { get; }

        /// <summary>
        /// The allocation results are enumerated once, in this constructor. Later changes to the
        /// source sequence do not reach this dictionary.
        /// </summary>
        public IDictionary<Guid, ICodeAllocationResult> CodeAllocationResultsPerId { get; }
    }

    /// <summary>
    /// Adds a per-activity cost schedule line number on top of the shared inputs.
    /// </summary>
    public class ItemBasedCashFlowScenarioCalculationContext : CashFlowScenarioCalculationContext
    {
        /// <summary>
        /// Worked example: if an activity's direct allocations have keys A and B, and the first key
        /// read is A, where directItemsById[A].LineNumber is 12, the result is 12. If an activity
        /// has no direct allocations and its first overhead key is missing from overheadItemsById,
        /// the result is 0. The activities sequence is enumerated in full here; if it is a deferred
        /// query, it runs again each time Activities is enumerated.
        /// </summary>
        public ItemBasedCashFlowScenarioCalculationContext(ProjectScheduledCalculationContext projectCalculationContext, 
            IDictionary<DateTime, ICashFlowResourceUsageDailyResult> resourceUsageResults, 
            ICashFlowScenario scenario, IEnumerable<IActivity> activities, 
            IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults, 
            IHaveScenarioOptions scenarioOptions, 
            ICalendar calendar, IList<ProjectMessage> projectMessages, IProgressClaimDateResolver progressClaimDateResolver, decimal projectTotal, 
            IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> costPaymentProcessingItemCalculationModelsById, IDictionary<Guid, ICostPaymentLagItemCalculationModel> costPaymentLagItemCalculationModelsById, IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> directItemsById, IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> overheadItemsById,
            Dictionary<DateTime, CashFlowScenarioDailyResult> originalDailyResultsByDate) :
            base(projectCalculationContext, resourceUsageResults, scenario, activities, calculatedResourceResults, scenarioOptions, calendar, projectMessages, progressClaimDateResolver, projectTotal, costPaymentProcessingItemCalculationModelsById, costPaymentLagItemCalculationModelsById, directItemsById, overheadItemsById, originalDailyResultsByDate)
        {
            // An activity's cost schedule line number comes from its first direct cost allocation
            // when it has any, otherwise from its first overhead allocation. It falls back to 0
            // when there are no allocations or the item id is not found. Only the first key of the
            // allocation dictionary is used, and ToDictionary throws on duplicate activity ids.
            CostScheduleLineNumberByActivityId = activities.ToDictionary(a => a.Id, a =>
                a.DirectCostAllocations.Any() 
                    ? directItemsById.GetValueOrDefault(a.DirectCostAllocations.Keys.FirstOrDefault())?.LineNumber ?? 0 
                    : a.OverheadCostAllocations.Any()  
                        ? overheadItemsById.GetValueOrDefault(a.OverheadCostAllocations.Keys.FirstOrDefault())?.LineNumber ?? 0 
                        : 0);
        }

        /// <summary>
        /// Not assigned anywhere in this class, so it stays null.
        /// </summary>
        public List<Tuple<Guid, Guid>> ResourceAndCategoryFolderIdsWithParentIds { get; }

        /// <summary>
        /// This property has a public setter and holds a concrete Dictionary, so callers can
        /// replace it or edit entries after construction.
        /// </summary>
        public Dictionary<Guid, int> CostScheduleLineNumberByActivityId { get; set; }
    }

    
    /// <summary>
    /// Bundles an overhead item's line number with its calculation and escalation results for cash
    /// flow lookups.
    /// </summary>
    public class OverheadCostScheduleItemForCashFlowCalculations : ICostScheduleItemForCashFlowCalculations
    {
        /// <summary>
        /// Stores the three values as given, with no checks; a null result is only noticed by the
        /// code that reads it.
        /// </summary>
        public OverheadCostScheduleItemForCashFlowCalculations(int lineNumber, ICostScheduleItemCalculationResult itemResult, IEscalationScheduleItemResult escalationResult)
        {
            LineNumber = lineNumber;
            ItemResult = itemResult;
            EscalationResult = escalationResult;
        }

        /// <summary>
        /// This is the value the item-based context reads for activities whose first allocation is
        /// an overhead item.
        /// </summary>
        public int LineNumber { get; }

        /// <summary>
        /// The item's calculation result. The escalation result is kept apart in EscalationResult.
        /// </summary>
        public ICostScheduleItemCalculationResult ItemResult { get; }

        /// <summary>
        /// Paired with the calculation result above so one lookup by item id gives both.
        /// </summary>
        public IEscalationScheduleItemResult EscalationResult { get; }
    }


    /// <summary>
    /// Same as the overhead variant, plus the spread result that only direct cost items carry.
    /// </summary>
    public class DirectCostScheduleItemForCashFlowCalculations : IDirectCostScheduleItemForCashFlowCalculations
    {
        /// <summary>
        /// Same behaviour as the overhead holder: all four values are stored as given.
        /// </summary>
        public DirectCostScheduleItemForCashFlowCalculations(int lineNumber, ICostScheduleItemCalculationResult itemResult, IDirectCostScheduleItemSpreadResult spreadResult, IEscalationScheduleItemResult escalationResult)
        {
            LineNumber = lineNumber;
            ItemResult = itemResult;
            SpreadResult = spreadResult;
            EscalationResult = escalationResult;
        }

        /// <summary>
        /// This is the value the item-based context prefers when an activity has any direct cost
        /// allocation.
        /// </summary>
        public int LineNumber { get; }

        public ICostScheduleItemCalculationResult ItemResult { get; }

        /// <summary>
        /// The item's escalation result, found by the same id lookup as the rest of this holder.
        /// </summary>
        public IEscalationScheduleItemResult EscalationResult { get; }

        /// <summary>
        /// Present only on direct items; code that receives an overhead item through
        /// ICostScheduleItemForCashFlowCalculations has no spread result to read.
        /// </summary>
        public IDirectCostScheduleItemSpreadResult SpreadResult { get; }
    }

}
