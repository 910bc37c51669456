/*
 * Gathers everything one Jobpac export pass needs into a single mutable object. The constructor
 * turns the incoming resources, cost schedule items, cost estimates and their calculation results
 * into id-keyed lookups, and splits the direct items into hidden and non-hidden arrays. The
 * running state (SequenceNumber, SequenceNumberByItemId, ProvisionalSumNumber and the Rows list)
 * starts at zero or empty and stays available for the code that walks the schedules. The two
 * helper methods choose the direct or overhead lookup from a flag, so one code path can handle
 * both schedules.
 */
namespace Calretec.ExpertEstimation.Domain.Services.JobpacExport
{
    using System;
    using Calculators;
    using Entities.CostSchedule;
    using Calretec.ExpertEstimation.Domain.Extensions;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using System.Collections.Generic;
    using System.Linq;
    using Entities.DirectCostScheduleAggregate;
    using Entities.OverheadCostScheduleAggregate;
    using Calretec.ExpertEstimation.ImportExport.Jobpac;
    using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.Extensions;

    /// <summary>
    /// Every property except TypeCategoryMapping has a public setter, so any export step can
    /// replace a lookup; the constructor only supplies starting values.
    /// </summary>
    public class JobpacExportContext
    {
        public JobpacExportContext(IEnumerable<IUpdatableResource> resources,
            IEnumerable<IResourceCalculationResult> resourceResults,
            IEnumerable<IDirectCostScheduleItem> directCostScheduleItems,
            IEnumerable<ICostScheduleItemCalculationResult> directCostScheduleItemResults,
            IEnumerable<IOverheadCostScheduleItem> overheadCostScheduleItems,
            IEnumerable<ICostScheduleItemCalculationResult> overheadCostScheduleItemResults,
            IEnumerable<IUpdatableCostEstimate> costEstimates,
            IEnumerable<ICostEstimateCalculationResult> costEstimateResults,
            IDictionary<Guid, IDirectCostScheduleItemSpreadResult> spreadResultsByItemId,
            ICodeSet costCodeSet,
            Dictionary<Guid, string> typeCategoryMapping)
        {
            ResourcesById = resources.ToDictionaryWithCapacity(r => r.Id, r => (IResource)r);
            ResourceResultsById = resourceResults.ToDictionaryWithCapacity(r => r.Id, r => (IResourceCalculationResult)r);
            // Direct and overhead items are grouped by GetItemsByEffectiveParentId, and
            // IsItemParent checks these groupings.
            DirectCostScheduleByParentId = directCostScheduleItems.ToArray().GetItemsByEffectiveParentId();
            // LINQ ToDictionary throws ArgumentException when two results share an Id, so result
            // ids must be unique within each schedule.
            DirectCostScheduleResultsById = directCostScheduleItemResults.ToDictionary(r => r.Id, r => r);
            OverheadCostScheduleByParentId = overheadCostScheduleItems.ToArray().GetItemsByEffectiveParentId();
            OverheadCostScheduleResultsById = overheadCostScheduleItemResults.ToDictionary(r => r.Id, r => r);
            CostEstimatesById = costEstimates.ToDictionaryWithCapacity(i => i.Id, i => (IUpdatableCostEstimate)i);
            CostEstimateResultById = costEstimateResults.ToDictionaryWithCapacity(i => i.Id, i => (ICostEstimateCalculationResult)i);
            // Spread results, the code set and the type mapping are stored as the caller's own
            // instances rather than rebuilt, so later changes to them are visible here.
            SpreadResultsByItemId = spreadResultsByItemId;
            CostCodeSet = costCodeSet;
            TypeCategoryMapping = typeCategoryMapping;
            // The counters and the per-item sequence map are settable and are never reset after
            // construction, so reusing an instance carries numbering over from an earlier pass.
            SequenceNumber = 0;
            SequenceNumberByItemId = new Dictionary<Guid, int>();
            ProvisionalSumNumber = 0;
            // directCostScheduleItems is read again here and on the next line, after the earlier
            // ToArray, so the sequence must yield the same items each time it is enumerated.
            NonHiddenDirectCostScheduleItems = directCostScheduleItems.Where(csi=>!csi.IsHidden).ToArray();
            HiddenDirectCostScheduleItems = directCostScheduleItems.Where(csi => csi.IsHidden).ToArray();
            OverheadCostScheduleItems = overheadCostScheduleItems.ToArray();

            Rows = new List<JobpacExportRowModel>();
        }
        
        public IDictionary<Guid, IResource> ResourcesById { get; set; }
        public IDictionary<Guid, IResourceCalculationResult> ResourceResultsById { get; set; }
        public IDictionary<Guid, IDirectCostScheduleItem[]> DirectCostScheduleByParentId { get; set; }
        public IDictionary<Guid, ICostScheduleItemCalculationResult> DirectCostScheduleResultsById { get; set; }
        public IDictionary<Guid, IOverheadCostScheduleItem[]> OverheadCostScheduleByParentId { get; set; }
        public IDictionary<Guid, ICostScheduleItemCalculationResult> OverheadCostScheduleResultsById { get; set; }
        public IDictionary<Guid, IDirectCostScheduleItemSpreadResult> SpreadResultsByItemId { get; set; }
        public IDictionary<Guid, IUpdatableCostEstimate> CostEstimatesById { get; set; }
        public IDictionary<Guid, ICostEstimateCalculationResult> CostEstimateResultById { get; set; }
        public ICodeSet CostCodeSet { get; set; }
        public Dictionary<Guid, string> TypeCategoryMapping { get; }

        public int SequenceNumber { get; set; }
        
        public IDictionary<Guid,int> SequenceNumberByItemId { get; set; }

        public int ProvisionalSumNumber { get; set; }

        public IEnumerable<IDirectCostScheduleItem> NonHiddenDirectCostScheduleItems { get; set; }
        public IEnumerable<IDirectCostScheduleItem> HiddenDirectCostScheduleItems { get; set; }
        public IEnumerable<IOverheadCostScheduleItem> OverheadCostScheduleItems { get; set; }

        public List<JobpacExportRowModel> Rows { get; set; }
        /// <summary>
        /// Returns the direct result lookup when the flag is true and the overhead one when it is
        /// false.
        /// </summary>
        public IDictionary<Guid, ICostScheduleItemCalculationResult> GetCostScheduleResultsById(bool isDirectCostSchedule)
        {
            return isDirectCostSchedule
                ? DirectCostScheduleResultsById
                : OverheadCostScheduleResultsById;
        }

        /// <summary>
        /// Returns true when itemId is a key of the chosen schedule's grouping; an id that is
        /// absent returns false instead of throwing.
        /// </summary>
        public bool IsItemParent(bool isDirectCostSchedule, Guid itemId)
        {
            return isDirectCostSchedule
                ? DirectCostScheduleByParentId.ContainsKey(itemId)
                : OverheadCostScheduleByParentId.ContainsKey(itemId);
        }
    }
}
