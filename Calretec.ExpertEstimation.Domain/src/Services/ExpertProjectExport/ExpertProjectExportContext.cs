/*
 * Gathers everything a project export needs in one object: the ids and options chosen for the
 * export, the loaded project entities and their calculation results, and lookup dictionaries built
 * once in the constructor. Export steps can then read codes, resources, schedule items and results
 * by id or name from this object without rebuilding maps. The code-set lookups are null when no
 * code set or code-set results were supplied. The other lookups are built unconditionally.
 * ExportModel starts as a newly constructed model that the export steps can fill in.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ImportExport.ExpertProject;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using System;
using System.Collections.Generic;
using System.Linq;
using MarginSettings = Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate.MarginSettings;

namespace Calretec.ExpertEstimation.Domain.Services.ExpertProjectExport
{
    public class ExpertProjectExportContext
    {
        /// <summary>
        /// Stores each argument and derives the lookup dictionaries. globalDefines,
        /// resourceSchedule, resourceResultsSchedule, directCostSchedule, overheadCostSchedule,
        /// directCostResults and overheadCostResults are dereferenced here, so passing null for any
        /// of them throws. codeSet and codeSetResults may be null.
        /// </summary>
        public ExpertProjectExportContext(
            Guid projectId,
            Guid? codeSetId,
            Guid? cashFlowScenarioId,
            ResourceType convertOtherResourceTypeTo,
            bool applyGST,
            bool includeGSTInSellingRates,
            Project project,
            MarginResults marginResults,
            GlobalDefines globalDefines,
            ICodeSet codeSet,
            ResourceSchedule resourceSchedule,
            ResourceScheduleCalculationResults resourceResultsSchedule,
            ICodeSetAllocationResult codeSetResults,
            DirectCostScheduleCalculationResults directCostResults,
            OverheadCostScheduleCalculationResults overheadCostResults,
            CashFlowResults cashFlowResults,
            DirectCostSchedule directCostSchedule,
            OverheadCostSchedule overheadCostSchedule,
            IDictionary<Guid, IUpdatableCostEstimate> directCostEstimatesById,
            IDictionary<Guid, IUpdatableCostEstimate> overheadCostEstimatesById,
            IDictionary<Guid, ICostEstimateCalculationResult> directCostEstimateResultsById,
            IDictionary<Guid, ICostEstimateCalculationResult> overheadCostEstimateResultsById,
            ICodeSetCodeAllocationValue codeSetCodeAllocationValue,
            MarginSettings marginSettings,
            CashFlowScenario scenario,
            IDictionary<Guid, IDirectCostScheduleItemSpreadResult> directCostScheduleItemSpreadResultsById,
            ICollection<ICashFlowResourceUsageDailyResult> cashFlowResourceUsageDailyResults)
        {
            // Each context gets its own model, so two exports never write into the same one.
            ExportModel = new ExpertProjectExportModel();

            ProjectId = projectId;
            CodeSetId = codeSetId;
            CashFlowScenarioId = cashFlowScenarioId;
            ConvertOtherResourceTypeTo = convertOtherResourceTypeTo;
            ApplyGST = applyGST;
            IncludeGSTInSellingRates = includeGSTInSellingRates;
            Project = project;
            MarginResults = marginResults;
            // ToArray takes a snapshot of the items at construction time. Items added to
            // globalDefines afterwards do not show up in GlobalDefines.
            GlobalDefines = globalDefines.Items.ToArray();
            CodeSet = codeSet;
            ResourceSchedule = resourceSchedule;
            DirectCostResults = directCostResults;
            OverheadCostResults = overheadCostResults;
            CashFlowResults = cashFlowResults;
            DirectCostSchedule = directCostSchedule;
            OverheadCostSchedule = overheadCostSchedule;
            DirectCostEstimatesById = directCostEstimatesById;
            OverheadCostEstimatesById = overheadCostEstimatesById;
            DirectCostEstimateResultsById = directCostEstimateResultsById;
            OverheadCostEstimateResultsById = overheadCostEstimateResultsById;
            CodeSetCodeAllocationValue = codeSetCodeAllocationValue;
            MarginSettings = marginSettings;
            Scenario = scenario;
            DirectCostScheduleItemSpreadResultsById = directCostScheduleItemSpreadResultsById;
            CashFlowResourceUsageDailyResults = cashFlowResourceUsageDailyResults;

            // The null-conditional makes CodesById null rather than empty when there is no code
            // set, so readers must check for null before using it.
            CodesById = CodeSet?.Items.ToDictionaryWithCapacity(i => i.Id, i => i);

            // Keyed by CodeId rather than by the result's own id, so a key taken from CodesById
            // finds that code's allocation result directly. This is also null when codeSetResults
            // is null.
            CodeSetResultsById = codeSetResults?.Items
                .ToDictionaryWithCapacity(i => i.CodeId, i => i);

            // ResourceNamesById and ResourceIdsByName are built from the same schedule and give
            // lookups in both directions between resource id and name.
            ResourceNamesById = resourceSchedule.GetResourceNamesById();

            ResourceIdsByName = resourceSchedule.GetResourceIdsByName();

            // Rebuilt from the values and keyed by each result's own Id. Each value is cast to
            // IResourceCalculationResultSummary, so readers see only the summary view of the
            // results.
            ResourceResultsById = resourceResultsSchedule.ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => (IResourceCalculationResultSummary)v);

            // The four item maps are the ItemsById of each schedule and results object, taken as
            // given, so lookups use the same keys those objects use.
            DirectCostScheduleItemsById = directCostSchedule.ItemsById;

            OverheadCostScheduleItemsById = overheadCostSchedule.ItemsById;

            DirectCostScheduleResultsById = directCostResults.ItemsById;

            OverheadCostScheduleResultsById = overheadCostResults.ItemsById;
        }


        public ExpertProjectExportModel ExportModel { get; set; }

        public Guid ProjectId { get; set; }

        public Guid? CodeSetId { get; set; }

        public Guid? CashFlowScenarioId { get; set; }

        public ResourceType ConvertOtherResourceTypeTo { get; set; }

        /// <summary>
        /// ApplyGST and IncludeGSTInSellingRates are get-only, so these options stay fixed for the
        /// whole export.
        /// </summary>
        public bool ApplyGST { get; }

        public bool IncludeGSTInSellingRates { get; }

        public Project Project { get; set; }

        public MarginResults MarginResults { get; set; }

        public GlobalDefine[] GlobalDefines { get; set; }

        public ICodeSet CodeSet { get; set; }

        public Dictionary<Guid, string> ResourceNamesById { get; set; }

        public Dictionary<Guid, IResourceCalculationResultSummary> ResourceResultsById { get; set; }

        public Dictionary<Guid, ICode> CodesById { get; set; }

        public Dictionary<Guid, ICodeAllocationResult> CodeSetResultsById { get; set; }

        public Dictionary<string, Guid> ResourceIdsByName { get; set; }

        public ResourceSchedule ResourceSchedule { get; }

        public DirectCostScheduleCalculationResults DirectCostResults { get; }

        public OverheadCostScheduleCalculationResults OverheadCostResults { get; }

        public CashFlowResults CashFlowResults { get; }

        public IDictionary<Guid, IOverheadCostScheduleItem> OverheadCostScheduleItemsById { get; set; }

        public IDictionary<Guid, IDirectCostScheduleItem> DirectCostScheduleItemsById { get; set; }

        public IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> OverheadCostScheduleResultsById { get; set; }

        public IDictionary<Guid, IDirectCostScheduleItemCalculationResult> DirectCostScheduleResultsById { get; set; }

        public DirectCostSchedule DirectCostSchedule { get; }

        public OverheadCostSchedule OverheadCostSchedule { get; }

        public IDictionary<Guid, IUpdatableCostEstimate> DirectCostEstimatesById { get; set; }

        public IDictionary<Guid, IUpdatableCostEstimate> OverheadCostEstimatesById { get; set; }

        public IDictionary<Guid, ICostEstimateCalculationResult> DirectCostEstimateResultsById { get; }

        public IDictionary<Guid, ICostEstimateCalculationResult> OverheadCostEstimateResultsById { get; }

        public ICodeSetCodeAllocationValue CodeSetCodeAllocationValue { get; }

        public MarginSettings MarginSettings { get; }

        public CashFlowScenario Scenario { get; }

        public IDictionary<Guid, IDirectCostScheduleItemSpreadResult> DirectCostScheduleItemSpreadResultsById { get; }

        /// <summary>
        /// Received as an ICollection but exposed only as IEnumerable, so readers can enumerate it
        /// but cannot add to it through this property.
        /// </summary>
        public IEnumerable<ICashFlowResourceUsageDailyResult> CashFlowResourceUsageDailyResults { get; }
    }
}
