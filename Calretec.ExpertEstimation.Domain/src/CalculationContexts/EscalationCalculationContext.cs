/*
 * Builds and holds the per-project state for escalating resource rates as a calculation steps
 * through dates. The full constructor resolves which resources have escalated rate sets and
 * captures each one's starting rates and currency factor. It also seeds one empty escalation
 * result per direct and overhead schedule item. Callers then call UpdateEscalatedRatesForToday
 * with successive dates; it applies the latest rate change that falls since the previous call and
 * hands each changed value to a supplied callback. ResourceEscalationValues precomputes the
 * compounded rate for each escalation date, and CurrentResourceEscalationValue carries the
 * per-resource rates that are mutated along the way.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    /// <summary>
    /// Implements both context interfaces, so the same object is passed to the escalation callback
    /// and collects any project messages raised there.
    /// </summary>
    public class EscalationCalculationContext : IEscalationCalculationContext, IResourceCalculationResultCalculatorContext
    {
        private readonly Dictionary<Guid, IUpdatableResourceFolder> _foldersById;
        /// <summary>
        /// Keyed by the option's ResourceNodeId rather than by any id of the option itself.
        /// </summary>
        private readonly Dictionary<Guid, ICashFlowScenarioResourceNodeEscalationOptions> _nodeEscOptionsById;
        /// <summary>
        /// Only resources present here are ever examined for dated rate changes.
        /// </summary>
        private readonly IReadOnlyDictionary<Guid, IResourceEscalationValues> _resourceRateSetById;

        /// <summary>
        /// Minimal constructor to only provide the items required for simple calculations.
        /// </summary>
        public EscalationCalculationContext(IList<ProjectMessage> resourceResultProjectMessages)
        {
            // The caller's list is kept as-is. The rate-set dictionary stays null, so
            // UpdateEscalatedRatesForToday needs the full constructor.
            ResourceResultProjectMessages = resourceResultProjectMessages;
            CurrentResourceEscalationValues = new Dictionary<Guid, ICurrentResourceEscalationValue>();
        }

        public EscalationCalculationContext(
            Guid projectId,
            ICollection<IUpdatableResource> resources,
            ICollection<IResourceCalculationResult> resourceCalculationResults,
            IUpdatableResourceFolder[] categoryFolders,
            ICashFlowScenarioResourceNodeEscalationOptions[] escalationOptionNodes,
            Dictionary<string, decimal> projectCurrencies,
            IActivity[] activities,
            IDictionary<string, Dictionary<Guid, string>> userColumnValues,
            Variables projectVariables,
            Dictionary<Guid, IResourceCalculationTemplate> resourceCalculationTemplatesById,
            Dictionary<Guid, ITemplateCalendarCalculationResult> resourceCalendarCalculationResults,
            IDictionary<Guid, CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> directItemReferencesById,
            IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> overheadItemReferencesById,
            CancellationToken cancellationToken
        )
        {
            ProjectId = projectId;
            CancellationToken = cancellationToken;
            // Unlike the minimal constructor, messages start in a fresh list owned by this
            // context.
            ResourceResultProjectMessages = new List<ProjectMessage>();
            ProjectCurrencies = projectCurrencies;
            UserColumnValues = userColumnValues;
            // ToDictionary throws if two activities share an Id.
            Activities = activities.ToDictionary(a => a.Id, a => a);
            // The first update window is (MinValue, currentDate]. The seeded MinValue entry of
            // each rate set is therefore never applied as a change, because the comparison is
            // strictly greater.
            LastEscalationDateChecked = DateTime.MinValue;
            ProjectVariables = projectVariables;
            ResourceCalculationTemplatesById = resourceCalculationTemplatesById;
            ResourceCalendarCalculationResults = resourceCalendarCalculationResults;
            // The checked sum makes an overflowing count throw instead of wrapping to a negative
            // capacity.
            ScheduleItemEscalatedValues = new Dictionary<Guid, EscalationScheduleItemResult>(
                checked(directItemReferencesById.Count + overheadItemReferencesById.Count)
            );
            foreach (var directItemReference in directItemReferencesById)
            {
                // Add throws if a key is already present, including an id that appears in both the
                // direct and the overhead maps. IsSummation falls back to false when the item has
                // no result yet.
                ScheduleItemEscalatedValues.Add(directItemReference.Key, new EscalationScheduleItemResult(directItemReference.Key)
                {
                    IsSummation = directItemReference.Value.ItemResult?.IsSummation ?? false
                });
            }
            foreach (var overheadItemReference in overheadItemReferencesById)
            {
                ScheduleItemEscalatedValues.Add(overheadItemReference.Key, new EscalationScheduleItemResult(overheadItemReference.Key)
                {
                    IsSummation = overheadItemReference.Value.ItemResult?.IsSummation ?? false
                });
            }
            DirectItemReferencesById = directItemReferencesById;
            OverheadItemReferencesById = overheadItemReferencesById;



            var escalatedResourceRateResolver = new EscalatedResourceRateResolver();

            _foldersById = categoryFolders
                .ToDictionaryWithCapacity(f => f.Id);

            _nodeEscOptionsById = escalationOptionNodes
                .ToDictionaryWithCapacity(n => n.ResourceNodeId);

            // Produces one rate set per resource id that the resolver decides is escalated, using
            // the folders and node options built just above.
            _resourceRateSetById = escalatedResourceRateResolver
                .ResolveResourcesWithEsclatedRates(resources, _foldersById, _nodeEscOptionsById);

            // Must run after ProjectCurrencies is assigned, because the helper reads it to pick
            // each resource's currency factor.
            CurrentResourceEscalationValues = GetStartingResourceRatesForResourcesBeingEscalated(resources, resourceCalculationResults, _resourceRateSetById);
        }

        public IReadOnlyDictionary<Guid, ICurrentResourceEscalationValue> CurrentResourceEscalationValues { get; set; }
        public Guid ProjectId { get; set; }
        public IDictionary<Guid, CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> DirectItemReferencesById { get; }
        public IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> OverheadItemReferencesById { get; }
        public CancellationToken CancellationToken { get; private set; }
        public Dictionary<string, decimal> ProjectCurrencies { get; set; }
        public Dictionary<Guid, IActivity> Activities { get; set; }
        public Dictionary<Guid, EscalationScheduleItemResult> ScheduleItemEscalatedValues { get; set; }
        private DateTime LastEscalationDateChecked { get; set; }
        public IDictionary<string, Dictionary<Guid, string>> UserColumnValues { get; set; }
        public Variables ProjectVariables { get; }
        public Dictionary<Guid, ITemplateCalendarCalculationResult> ResourceCalendarCalculationResults { get; }
        public IList<ProjectMessage> ResourceResultProjectMessages { get; }
        public Dictionary<Guid, IResourceCalculationTemplate> ResourceCalculationTemplatesById { get; }

        private IReadOnlyDictionary<Guid, ICurrentResourceEscalationValue> GetStartingResourceRatesForResourcesBeingEscalated(
            ICollection<IUpdatableResource> resources,
            ICollection<IResourceCalculationResult> resourceCalculationResults,
            IReadOnlyDictionary<Guid, IResourceEscalationValues> resourceRateSetById)
        {
            var currentResourceEscalationValues = new Dictionary<Guid, ICurrentResourceEscalationValue>();

            // Each rate set does a linear search of both collections. A resource missing either
            // its entity or its calculation result gets no entry, so later updates skip it.
            foreach (var resourceRateSet in resourceRateSetById)
            {
                // Get Resource with associated Escalated Rate Set
                var resource = resources
                    .FirstOrDefault(r => r.Id == resourceRateSet.Key) as IBaseResource;

                // Locate the Calculation Result for later use
                var resourceCalculationResult = resourceCalculationResults
                    .FirstOrDefault(r => r.Id == resourceRateSet.Key);

                if (resource != null && resourceCalculationResult != null)
                {
                    // Determine the conversion rate to apply to the calculated rate in order
                    // to conform to the Currency Rate of the project - prior to escalation.
                    var currencyFactor = ProjectCurrencies
                        .TryGetValue(resource.CurrencyCode, out var resourceCurrencyFactor)
                        ? resourceCurrencyFactor
                        : 1.0M;


                    // Combines the resource's own base rate and factors with the already
                    // calculated rate from the result.
                    var resourceEscRateInfo = new CurrentResourceEscalationValue(
                        resource,
                        resourceCalculationResult.CalculatedRate,
                        currencyFactor
                    );

                    currentResourceEscalationValues.Add(resourceRateSet.Key, resourceEscRateInfo);
                }
            }

            return currentResourceEscalationValues;
        }

        /// <summary>
        /// Applies only the newest change in the window (LastEscalationDateChecked, currentDate].
        /// For example, with the last check on Jan 31, a call for Mar 31 and changes on Feb 15
        /// (105) and Mar 1 (115.5), both changes match. The descending sort picks Mar 1, so
        /// CurrentBaseRate becomes 115.5 and the Feb value is never seen by the callback.
        /// </summary>
        public void UpdateEscalatedRatesForToday(DateTime currentDate,
            Action<IResourceCalculationResultCalculatorContext, ICurrentResourceEscalationValue, Guid> action)
        {
            // Pre-filters to the rate sets that have at least one change date inside the window.
            var applicableDatedResourceRates = _resourceRateSetById.Where(r => r.Value.EscalatedRateChangesByDate
                .Any(d => d.Key > LastEscalationDateChecked && d.Key <= currentDate))
                .ToArray();
            foreach (var resourceRate in applicableDatedResourceRates)
            {
                // Rate sets that have no starting value, because no resource or result was found
                // for them, are silently skipped.
                if (CurrentResourceEscalationValues.TryGetValue(resourceRate.Key, out var resourceEscalationValue))
                {
                    var nextEscDates = resourceRate.Value.EscalatedRateChangesByDate
                        .Where(d => d.Key > LastEscalationDateChecked && d.Key <= currentDate)
                        .OrderByDescending(k => k.Key)
                        .ToArray();

                    if (!nextEscDates.IsNullOrEmpty())
                    {
                        var nextEscDate = nextEscDates.FirstOrDefault();

                        // The callback receives the value with its new base rate already set,
                        // along with this context and the project id.
                        resourceEscalationValue.CurrentBaseRate = nextEscDate.Value;
                        action.Invoke(this, resourceEscalationValue, ProjectId);
                        // Records the date of this call, not the date of the escalation step that
                        // was applied.
                        resourceEscalationValue.LastEscalationDate = currentDate;
                    }
                }
            }

            // Advanced even when nothing changed, so a later call with an earlier or equal date
            // finds an empty window and reapplies nothing.
            LastEscalationDateChecked = currentDate;
        }

        public ProjectMessageSource ProjectMessageSource => ProjectMessageSource.Project;

        /// <summary>
        /// Under the minimal constructor this appends to the list the caller supplied.
        /// </summary>
        public void AddProjectMessage(ProjectMessage message)
        {
            ResourceResultProjectMessages.Add(message);
        }
    }

    /// <summary>
    /// Snapshots the resource's rate inputs at construction; only the current rates and the last
    /// escalation date change afterwards.
    /// </summary>
    public class CurrentResourceEscalationValue : ICurrentResourceEscalationValue
    {
        public CurrentResourceEscalationValue(IBaseResource resource, decimal originalCalculatedRate, decimal currencyFactor)
        {
            ResourceType = resource.ResourceType;
            AppliedFactor = resource.AppliedFactor;
            OriginalBaseRate = resource.BaseRate;
            RateAdjustment = resource.RateAdjustment;
            TaxImpost = resource.TaxImpost;
            CurrencyFactor = currencyFactor;
            ResourceTemplateId = resource.ResourceTemplateId;
            // Both current rates start equal to their originals, so the delta begins at zero.
            CurrentBaseRate = resource.BaseRate;
            OriginalCalculatedRate = originalCalculatedRate;
            CurrentCalculatedRate = originalCalculatedRate;
        }

        public Enums.ResourceType ResourceType { get; }
        public decimal AppliedFactor { get; }
        public decimal OriginalBaseRate { get; }
        public decimal RateAdjustment { get; }
        public decimal TaxImpost { get; }
        public decimal CurrencyFactor { get; }
        public Guid? ResourceTemplateId { get; }

        public decimal CurrentBaseRate { get; set; }
        public decimal OriginalCalculatedRate { get; }
        public decimal CurrentCalculatedRate { get; set; }
        public DateTime? LastEscalationDate { get; set; }
        /// <summary>
        /// For example, an original calculated rate of 100 and a current one of 110 give a delta of
        /// 10.
        /// </summary>
        public decimal CurrentCalculatedRateDelta => CurrentCalculatedRate - OriginalCalculatedRate;
    }

    public class ResourceEscalationValues : IResourceEscalationValues
    {
        public ResourceEscalationValues(IBaseResource resource, ICashFlowScenarioResourceTypeEscalationOption[] escalationValues)
        {
            // The resource is needed because both its id and its base rate seed the rate table.
            if (resource == null)
            {
                throw new Exceptions.ExpertEstimationException("A Resource must be provided to ensure escalation values can be determined.");
            }
            ResourceId = resource.Id;
            InitialBaseRate = resource.BaseRate;
            // The table always holds the base rate under DateTime.MinValue, plus one compounded
            // rate per escalation date.
            EscalatedRateChangesByDate = GenerateRates(resource.BaseRate, escalationValues);
        }

        public Guid ResourceId { get; }
        public decimal InitialBaseRate { get; set; }
        public IDictionary<DateTime, decimal> EscalatedRateChangesByDate { get; }

        private IDictionary<DateTime, decimal> GenerateRates(decimal initialBaseRate, ICashFlowScenarioResourceTypeEscalationOption[] escalationValues)
        {
            var rates = new Dictionary<DateTime, decimal>
            {
                {DateTime.MinValue, initialBaseRate}
            };

            // With no escalation options, only the MinValue entry holding the base rate is
            // returned.
            if (escalationValues.IsNullOrEmpty())
            {
                return rates;
            }

            var previousRate = initialBaseRate;
            // Sorting by date makes each step compound on the rate of the previous calendar date,
            // whatever order the options arrive in.
            foreach (var escInfo in escalationValues.OrderBy(e => e.Date))
            {
                // Ignoring any time component
                var escDate = new DateTime(escInfo.Date.Year, escInfo.Date.Month, escInfo.Date.Day);

                // PercentChange is applied as a fraction of the previous rate. For example, a base
                // of 100 with 0.05 gives 105, then 0.1 gives 115.5.
                var adjustedValue = previousRate * escInfo.PercentChange;
                var escalatedRate = previousRate + adjustedValue;
                // Also throws for an option dated on the first day of year 1, because that key
                // collides with the seeded MinValue entry.
                if (rates.ContainsKey(escDate))
                {
                    throw new Exceptions.ExpertEstimationException("The date has already been associated with escalation values for this resource. Only One value per day is allowed.");
                }
                rates.Add(escDate, escalatedRate);
                previousRate = escalatedRate;
            }

            return rates;
        }
    }
}
