/*
 * Holds the shared inputs and outputs for one code-set resource-usage calculation run for a
 * project, built once from the calculated cost schedule items, resources, matrices and spread
 * results. The constructor copies the incoming sequences and also indexes them into dictionaries
 * by Id or name, so calculators can look items up without rescanning the sequences. Lookup methods
 * return null instead of throwing when an Id is absent. The misallocation code is resolved during
 * construction, so an object is never created for a code set that lacks exactly one such code.
 * Project messages gathered by parallel work are appended under a private lock through
 * AddProjectMessages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    /// <summary>
    /// All state is exposed as public mutable fields, so a calculator that replaces a field or
    /// edits a dictionary affects every other user of the same context object.
    /// </summary>
    public class CodeSetResourceUsageCalculatorContext
    {
        public CodeSetResourceUsageCalculatorContext(
            Guid projectId,
            CancellationToken cancellationToken,
            ICodeSet codeSet,
            IEnumerable<IDirectCostScheduleItem> directCostScheduleItems,
            IEnumerable<IDirectCostScheduleItemCalculationResult> directCostScheduleItemResults,
            IEnumerable<IOverheadCostScheduleItem> overheadCostScheduleItems,
            IEnumerable<IOverheadCostScheduleItemCalculationResult> overheadCostScheduleItemResults,
            IEnumerable<IUpdatableResource> resources,
            IEnumerable<IResourceCalculationResult> resourceResults,
            IDictionary<string, Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.Matrix> matrices,
            IDictionary<string, IMatrixCalculationResult> matrixResults,
            IDictionary<Guid, IDirectCostScheduleItemSpreadResult> spreadResultsByItemId,
            IList<ProjectMessage> projectMessages,
            bool calcResourceUnitsPerUnit,
            int maxGroupResourceUsageAccumulationLevel,
            CalculateResourceSellRateMode projectSellRateMode)
        {
            ProjectId = projectId;
            CancellationToken = cancellationToken;
            CodeSet = codeSet;
            DirectCostScheduleItems = directCostScheduleItems;
            DirectCostScheduleItemResults = directCostScheduleItemResults;
            OverheadCostScheduleItems = overheadCostScheduleItems;
            OverheadCostScheduleItemResults = overheadCostScheduleItemResults;
            Resources = resources;
            // The by-name and by-Id resource maps point at the same resource objects, so an update
            // made through one map is visible through the other and through Resources.
            ResourcesByName = resources.ToDictionaryWithCapacity(r => r.Name, r => r);
            ResourcesById = resources.ToDictionaryWithCapacity(r => r.Id, r => r);
            ResourceResultsByName = resourceResults.ToDictionaryWithCapacity(r => r.Name, r => r);
            // Results are stored by Id as IResourceCalculationResultSummary, so callers of
            // ResourceResultsById see only the summary members, while ResourceResultsByName keeps
            // the full result type.
            ResourceResultsById = resourceResults.ToDictionaryWithCapacity(r => r.Id,
                r => (IResourceCalculationResultSummary) r);
            Matrices = matrices;
            MatrixResults = matrixResults;
            SpreadResultsByItemId = spreadResultsByItemId;
            ProjectMessages = projectMessages;
            CalcResourceUnitsPerUnit = calcResourceUnitsPerUnit;
            MaxGroupResourceUsageAccumulationLevel = maxGroupResourceUsageAccumulationLevel;
            ProjectSellRateMode = projectSellRateMode;
            // Allocations is built from CodeSet, so it must run after CodeSet is assigned above.
            Allocations = new CodeAllocations(CodeSet);
            // GetMisallocationCode reads CodeSet, so this call also depends on CodeSet being
            // assigned first; if the code is missing, the constructor throws and no context is
            // returned.
            MisallocationCode = GetMisallocationCode();
            DirectCostScheduleItemsById = DirectCostScheduleItems.ToDictionaryWithCapacity(csi => csi.Id, csi => csi);
            // Direct and overhead results are both stored as ICostScheduleItemCalculationResult,
            // which lets the same handling code take either kind of item.
            DirectCostScheduleItemResultsById = DirectCostScheduleItemResults.ToDictionaryWithCapacity(csi => csi.Id,
                csi => (ICostScheduleItemCalculationResult) csi);
            OverheadCostScheduleItemResultsById = OverheadCostScheduleItemResults.ToDictionaryWithCapacity(
                csi => csi.Id, csi => (ICostScheduleItemCalculationResult) csi);
            DirectCostScheduleItemsById = DirectCostScheduleItems.ToDictionaryWithCapacity(csi => csi.Id, csi => csi);
            OverheadCostScheduleItemsById = OverheadCostScheduleItems.ToDictionaryWithCapacity(csi => csi.Id, csi => csi);
        }

        public Guid ProjectId;
        public CancellationToken CancellationToken;
        public ICodeSet CodeSet;
        public IEnumerable<IDirectCostScheduleItem> DirectCostScheduleItems;
        /// <summary>
        /// Starts empty and is never filled by this class; entries keyed by Guid must be added by
        /// whoever uses the context.
        /// </summary>
        public Dictionary<Guid, ICodeAllocationResult> CodeAllocationResults = new Dictionary<Guid, ICodeAllocationResult>();
        public Dictionary<Guid, ICostScheduleItemCalculationResult> DirectCostScheduleItemResultsById;
        public IEnumerable<IDirectCostScheduleItemCalculationResult> DirectCostScheduleItemResults;
        public Dictionary<Guid, ICostScheduleItemCalculationResult> OverheadCostScheduleItemResultsById;
        public IEnumerable<IOverheadCostScheduleItemCalculationResult> OverheadCostScheduleItemResults;
        public IEnumerable<IOverheadCostScheduleItem> OverheadCostScheduleItems;
        public Dictionary<Guid, IOverheadCostScheduleItem> OverheadCostScheduleItemsById;
        public Dictionary<Guid, IDirectCostScheduleItem> DirectCostScheduleItemsById;
        public IDictionary<string, IUpdatableResource> ResourcesByName;
        public IDictionary<Guid, IUpdatableResource> ResourcesById;
        public IEnumerable<IUpdatableResource> Resources;
        public IDictionary<string, IResourceCalculationResult> ResourceResultsByName;
        public IDictionary<Guid, IResourceCalculationResultSummary> ResourceResultsById;
        public IDictionary<string, Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.Matrix> Matrices;
        public IDictionary<string, IMatrixCalculationResult> MatrixResults;
        public IDictionary<Guid, IDirectCostScheduleItemSpreadResult> SpreadResultsByItemId;
        public IList<ProjectMessage> ProjectMessages;
        public bool CalcResourceUnitsPerUnit;
        public int MaxGroupResourceUsageAccumulationLevel;
        public CalculateResourceSellRateMode ProjectSellRateMode;
        public CodeAllocations Allocations;
        public ICode MisallocationCode;
        /// <summary>
        /// Guards only ProjectMessages writes made through AddProjectMessages; code that writes to
        /// the public ProjectMessages field directly does not take this lock.
        /// </summary>
        private object _mutex = new object();

        /// <summary>
        /// Finds the single code in the set flagged as the misallocation code.
        /// </summary>
        private ICode GetMisallocationCode()
        {
            // SingleOrDefault throws InvalidOperationException if two or more codes carry the
            // flag, and returns null when none do, which is handled on the next line.
            var misallocationCode = CodeSet.Items.SingleOrDefault(c => c.IsMisallocationCode);
            if (misallocationCode == null)
                throw new ExpertEstimationException("Misallocation code is missing. Calculation cannot proceed");
            return misallocationCode;
        }

        /// <summary>
        /// return spread result for a given direct cost schedule item Id
        /// </summary>
        public IDirectCostScheduleItemSpreadResult GetSpreadResultForScheduleItemId(Guid id)
        {
            // Does two dictionary lookups (ContainsKey, then the indexer) and returns null for an
            // unknown Id, so callers must null-check instead of catching KeyNotFoundException.
            return SpreadResultsByItemId.ContainsKey(id) ? SpreadResultsByItemId[id] : null;
        }

        /// <summary>
        /// return calculation result for a given direct cost schedule item Id
        /// </summary>
        public ICostScheduleItemCalculationResult GetDirectCostItemCalculationResultForScheduleItemId(Guid id)
        {
            return DirectCostScheduleItemResultsById.ContainsKey(id) ? DirectCostScheduleItemResultsById[id] : null;
        }

        /// <summary>
        /// return calculation result for a given overhead cost schedule item Id
        /// </summary>
        public ICostScheduleItemCalculationResult GetOverheadCostItemCalculationResultForScheduleItemId(Guid id)
        {
            return OverheadCostScheduleItemResultsById.ContainsKey(id) ? OverheadCostScheduleItemResultsById[id] : null;
        }
        
        /// <summary>
        /// return direct cost schedule item for a given Id
        /// </summary>
        public ICostScheduleItem GetDirectCostItemForScheduleItemId(Guid id)
        {
            // Returns the item through the ICostScheduleItem base interface, so the direct and
            // overhead lookups can feed the same parent-item handling code.
            return DirectCostScheduleItemsById.ContainsKey(id) ? DirectCostScheduleItemsById[id] : null;
        }
        
        /// <summary>
        /// return overhead cost schedule item for a given Id
        /// </summary>
        public ICostScheduleItem GetOverheadCostItemForScheduleItemId(Guid id)
        {
            return OverheadCostScheduleItemsById.ContainsKey(id) ? OverheadCostScheduleItemsById[id] : null;
        }

        /// <summary>
        /// Thread-safe way to add project messages
        /// </summary>
        public void AddProjectMessages(List<ProjectMessage> projectMessages)
        {
            // add project messages in a thread-safe manner
            lock (_mutex)
            {
                // Runs under the lock so that callers on different threads do not interleave their
                // updates to a shared list that is not safe for concurrent writes.
                ProjectMessages.AddRange(projectMessages);
            }
        }
    }
}
