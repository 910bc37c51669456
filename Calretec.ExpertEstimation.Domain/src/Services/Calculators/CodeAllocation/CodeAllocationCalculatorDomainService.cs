/*
 * Computes code-set allocation results for a project, for both the regular and the pre-escalation
 * code allocation runs. Calculate picks the code sets to run and, for each one, gathers resource,
 * direct cost, overhead cost, matrix, spread and project data into a context for the resource
 * usage calculator. The new results replace stored results only for the code sets that were run.
 * Project messages for the code-set allocation source are rewritten as a whole, and a fact naming
 * the calculated code sets is raised. A second public entry point calculates a single code set
 * through the calculator's older method and returns its value without saving anything.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Threading;
using Serilog;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;


namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocation
{
    /// <summary>
    /// Both attributes register this service for two scheduled calculation types. The same
    /// Calculate runs for each, and the type in effect is passed on in the raised fact through
    /// CurrentCalculationType.
    /// </summary>
    [Calculates(ScheduledCalculationType.CodeAllocation)]
    [Calculates(ScheduledCalculationType.PreEscalationCodeAllocation)]
    public class CodeAllocationCalculatorDomainService : DomainServiceThatWritesAggregates, ICodeAllocationCalculatorDomainService, IDoCalculations
    {
        /// <summary>
        /// Each schedule is paired with its calculation results. Both are loaded per project on
        /// every code-set calculation, so definitions and results of the same schedule can be
        /// matched by line number.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;

        /// <summary>
        /// The allocations aggregate is the only one this class loads for write; all other
        /// repositories are used through GetForRead.
        /// </summary>
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        private readonly ICodeSetQueryDomainService _codeSetQueryDomainService;

        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ISpreadResultsRepository _spreadResultsRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IProjectRepository _projectRepository;

        /// <summary>
        /// Does the actual allocation work; this class only assembles its input context and stores
        /// or returns what it produces.
        /// </summary>
        private readonly ICodeSetResourceUsageCalculator _codeSetResourceUsageCalculator;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        /// <summary>
        /// The unit of work goes to the base class and is read back as UnitOfWork when the
        /// allocations aggregate is opened for write.
        /// </summary>
        public CodeAllocationCalculatorDomainService(IUnitOfWork unitOfWork,
                                                     IResourceScheduleRepository resourceScheduleRepository,
                                                     IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
                                                     IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
                                                     IDirectCostScheduleRepository directCostScheduleRepository,
                                                     IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
                                                     IOverheadCostScheduleRepository overheadCostScheduleRepository,

                                                     ICodeSetAllocationsRepository codeSetAllocationsRepository,
                                                     ICodeSetQueryDomainService codeSetQueryDomainService,
                                                     ICodeSetRepository codeSetRepository,
                                                     ISpreadResultsRepository spreadResultsRepository,
                                                     IMatricesRepository matricesRepository,
                                                     IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
                                                     IProjectRepository projectRepository,
                                                     ICodeSetResourceUsageCalculator codeSetResourceUsageCalculator,
                                                     IProjectMessageManagementDomainService projectMessageManagementDomainService,
                                                     IProjectMessagesQueryDomainService projectMessagesQueryDomainService)
            : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;

            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;

            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;

            _codeSetAllocationsRepository = codeSetAllocationsRepository;
            _codeSetQueryDomainService = codeSetQueryDomainService;

            _codeSetRepository = codeSetRepository;
            _spreadResultsRepository = spreadResultsRepository;
            _matricesRepository = matricesRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _projectRepository = projectRepository;
            _codeSetResourceUsageCalculator = codeSetResourceUsageCalculator;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        /// <summary>
        /// Runs every selected code set in turn and then writes all results in one pass. A
        /// cancellation or a null result from any code set stops the method before anything is
        /// written, leaving stored allocations, messages and facts as they were.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            Log.Verbose("Start Code Allocation Calculation");
            var projectId = scheduledCalculationContext.ProjectId;

            var codeSets = _codeSetRepository.GetForRead(projectId);
            // Loaded once and edited in memory across all code sets. Each calculation receives it
            // through its context, and the full list is written back at the end.
            var projectMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSource(scheduledCalculationContext.ProjectId, ProjectMessageSource.CodeSetAllocations);
            var results = new List<CodeSetAllocationResult>();

            // An empty Ids collection means all code sets. Ids that match no code set are ignored,
            // e.g. Ids {A, X} with code sets A and B runs only A. The query is deferred, so the
            // Count, the loop and the later Select each enumerate the code sets again.
            var codeSetsToCalculate = scheduledCalculationContext.Ids.Any() ? codeSets.Items.Where(cs => scheduledCalculationContext.Ids.Contains(cs.Id)) : codeSets.Items;
            Log.Verbose("Code Allocation Calculation - {codeSetsToCalcCount} Code Sets to Calculate", codeSetsToCalculate.Count());
            foreach (var codeSet in codeSetsToCalculate)
            {
                // Checked before each code set so a cancel between code sets stops without
                // starting the next calculation.
                if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                    return;

                // Messages from an earlier run for this code set are dropped first, so only
                // messages produced in this run remain for it; messages for code sets not run here
                // are kept.
                projectMessages.Remove(pm => pm.EntityId == codeSet.Id);
                Log.Verbose("Code Allocation Calculation - Start calculation for {codeSetId}", codeSet.Id);
                // Because a code set object is passed rather than a Guid, this binds to the
                // private overload that returns a dictionary, not the public one. The accumulation
                // level is fixed at 0 here.
                var result = CalculateCodeSetResourceUsage(
                    projectId,
                    scheduledCalculationContext.CancellationToken,
                    codeSet,
                    0,
                    projectMessages);

                // A null result is treated like a cancel: the whole run ends, and results of code
                // sets already done in the loop are discarded with it.
                if (result == null || scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                    return;

                // Only the dictionary values are kept; its Guid keys are not stored in the result.
                results.Add(new CodeSetAllocationResult(codeSet.Id, result.Values.ToList()));
            }
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                return;

            Log.Verbose("Code Allocation Calculation - Code Set Allocations Repo GetForWrite");
            // Opened for write through this service's unit of work; the changes made below are
            // made on this loaded aggregate.
            var codeSettAllocation = _codeSetAllocationsRepository.GetForWrite(projectId, UnitOfWork);

            // Built from the selection rather than from results, so it lists the same code sets
            // that were run.
            var codeSetIdsThatWereCalculated = codeSetsToCalculate.Select(cs => cs.Id).ToArray();

            Log.Verbose("Code Allocation Calculation - Get Existing Results");
            // Keeps stored results only for code sets outside this run. Example: code sets A, B
            // and C are stored and the run covered A, so B and C are kept and A's stored entry
            // gives way to the new one.
            var existingResults = codeSettAllocation.Items
                .Where(csr => !codeSetIdsThatWereCalculated.Contains(csr.CodeSetId))
                .ToList();

            Log.Verbose("Code Allocation Calculation - Union existing and new results");
            // Union keeps order, old entries first, and drops an entry equal to one already
            // yielded. Since the calculated ids were filtered out above, each code set id comes
            // from only one side.
            var allRes = existingResults.Union(results);

            // existingResults was materialized with ToList above, so clearing Items here does not
            // empty the sequence that is added back on the next line.
            codeSettAllocation.Items.Clear();
            codeSettAllocation.Items.AddRange(allRes);

            // Replaces every stored message for the code-set allocation source with the edited
            // list. That list holds the kept messages of other code sets plus any the calculations
            // added.
            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(scheduledCalculationContext.ProjectId, ProjectMessageSource.CodeSetAllocations, projectMessages.ToArray());

            // Fetched only for the code sets that were run, so the fact carries just those.
            var codeSetDtos = _codeSetQueryDomainService.GetCodeSets(projectId, codeSetIdsThatWereCalculated);

            Log.Verbose("Code Allocation Calculation - Raise Code AllocationResultsCalculated Message");
            // Raised after the aggregate and messages are changed. The calculation type lets a
            // listener tell the code allocation run from the pre-escalation one.
            DomainFacts.Raise(new CodeAllocationResultsCalculated(projectId, codeSetDtos, scheduledCalculationContext.CurrentCalculationType));
        }

        /// <summary>
        /// Calculates one code set by id using the older calculator method and returns its value
        /// directly. Nothing is saved and no facts are raised here, though the calculator receives
        /// the given message list. Single throws if the id matches no code set or more than one.
        /// </summary>
        public CodeSetCodeAllocationValue CalculateCodeSetResourceUsage(Guid projectId, CancellationToken cancellationToken, Guid codeSetId, int maxGroupResourceUsageAccumulationLevel, IList<ProjectMessage> projectMessages)
        {
            var codeSets = _codeSetRepository.GetForRead(projectId);
            var codeSet = codeSets.Items.Single(c => c.Id == codeSetId);
            return CalculateCodeSetResourceUsageOld(projectId, cancellationToken, codeSet, maxGroupResourceUsageAccumulationLevel, projectMessages);
        }

        #region New
        /// <summary>
        /// Loads every input the calculator needs for one code set and calls its current Calculate
        /// method. All aggregates are read again on each call, so a run over N code sets reads them
        /// N times.
        /// </summary>
        private Dictionary<Guid, ICodeAllocationResult> CalculateCodeSetResourceUsage(Guid projectId, CancellationToken cancellationToken, ICodeSet codeSet, int maxGroupResourceUsageAccumulationLevel, IList<ProjectMessage> projectMessages)
        {
            Log.Verbose("Code Allocation Calculation - CalculateCodeSetResourceUsage - GetForRead for required information");
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resScheduleCalcResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var dcs = _directCostScheduleRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var ohcs = _overheadCostScheduleRepository.GetForRead(projectId);
            // Matrices and their results are both keyed by matrix name, so the calculator can look
            // up a matrix and its result with the same key.
            var matrices = _matricesRepository.GetForRead(projectId).Items.ToDictionaryWithCapacity(m => m.Name, m => m);
            var matrixCalcResults =
                    _matricesCalculationResultsRepository.GetForRead(projectId).Results.ToDictionaryWithCapacity(r => r.MatrixName, r => r as IMatrixCalculationResult);
            var spreadResults = _spreadResultsRepository.GetForRead(projectId).ProjectSpreadResult;
            var project = _projectRepository.GetForRead(projectId);

            // Only results that are contributing, not summation rows, and whose line number
            // belongs to a contributing schedule item are passed on. Example: schedule items 10
            // and 20 contribute; results for 10, 20 (summation) and 30 leave just the result for
            // 10.
            var validDirectScheduleLineNumbers = dcs.Items.GetContributingItemLineNumbers();
            Log.Verbose("Code Allocation Calculation - CalculateCodeSetResourceUsage - {contributingDCSItems} contributing Direct Schedule Items", validDirectScheduleLineNumbers.Count);
            var directCostScheduleItemCalculationResults = directCostScheduleCalculationResults.Items
                .Where(r => r.ItemType == CostScheduleItemType.Contributing && !r.IsSummation && validDirectScheduleLineNumbers.Contains(r.LineNumber)).ToArray();
            // Same filter as above, applied to the overhead cost schedule and its results.
            var validOverheadScheduleLineNumbers = ohcs.Items.GetContributingItemLineNumbers();
            Log.Verbose("Code Allocation Calculation - CalculateCodeSetResourceUsage - {contributingOHCSItems} contributing Overhead Schedule Items", validOverheadScheduleLineNumbers.Count);
            var overheadCostScheduleItemCalcResults = overheadCostScheduleCalculationResults.Items
                .Where(r => r.ItemType == CostScheduleItemType.Contributing && !r.IsSummation && validOverheadScheduleLineNumbers.Contains(r.LineNumber)).ToArray();

            // The context bundles the filtered results with the unfiltered schedule items, the
            // resource data, the matrices, the direct cost item spread results and two project
            // settings. It also carries the accumulation level and the shared message list from
            // the caller.
            var context = new CodeSetResourceUsageCalculatorContext(projectId, cancellationToken, codeSet,
                dcs.Items, directCostScheduleItemCalculationResults,
                ohcs.Items, overheadCostScheduleItemCalcResults,
                resourceSchedule.Resources,
                resScheduleCalcResults.ResourceResults,
                matrices,
                matrixCalcResults,
                spreadResults.DirectCostScheduleItemSpreadResultsById,
                projectMessages,
                project.CalculateResourceUnitsPerUnit,
                maxGroupResourceUsageAccumulationLevel,
                project.SpreadCalculatorSettings.CalculateResourceSellRateType);

            var result = _codeSetResourceUsageCalculator.Calculate(context);

            return result;

        }
        #endregion

        #region Old
        /// <summary>
        /// Gathers exactly the same inputs as the method above and differs only in calling
        /// CalculateOld, which returns a single CodeSetCodeAllocationValue. A change to the input
        /// gathering needs to be made in both methods to keep them working from the same data.
        /// </summary>
        private CodeSetCodeAllocationValue CalculateCodeSetResourceUsageOld(Guid projectId, CancellationToken cancellationToken, ICodeSet codeSet, int maxGroupResourceUsageAccumulationLevel, IList<ProjectMessage> projectMessages)
        {
            Log.Verbose("Code Allocation Calculation - CalculateCodeSetResourceUsage - GetForRead for required information");
            var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
            var resScheduleCalcResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);

            var directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var dcs = _directCostScheduleRepository.GetForRead(projectId);
            var overheadCostScheduleCalculationResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var ohcs = _overheadCostScheduleRepository.GetForRead(projectId);
            var matrices = _matricesRepository.GetForRead(projectId).Items.ToDictionaryWithCapacity(m => m.Name, m => m);
            var matrixCalcResults =
                    _matricesCalculationResultsRepository.GetForRead(projectId).Results.ToDictionaryWithCapacity(r => r.MatrixName, r => r as IMatrixCalculationResult);
            var spreadResults = _spreadResultsRepository.GetForRead(projectId).ProjectSpreadResult;
            var project = _projectRepository.GetForRead(projectId);

            var validDirectScheduleLineNumbers = dcs.Items.GetContributingItemLineNumbers();
            Log.Verbose("Code Allocation Calculation - CalculateCodeSetResourceUsage - {contributingDCSItems} contributing Direct Schedule Items", validDirectScheduleLineNumbers.Count);
            var directCostScheduleItemCalculationResults = directCostScheduleCalculationResults.Items
                .Where(r => r.ItemType == CostScheduleItemType.Contributing && !r.IsSummation && validDirectScheduleLineNumbers.Contains(r.LineNumber)).ToArray();
            var validOverheadScheduleLineNumbers = ohcs.Items.GetContributingItemLineNumbers();
            Log.Verbose("Code Allocation Calculation - CalculateCodeSetResourceUsage - {contributingOHCSItems} contributing Overhead Schedule Items", validOverheadScheduleLineNumbers.Count);
            var overheadCostScheduleItemCalcResults = overheadCostScheduleCalculationResults.Items
                .Where(r => r.ItemType == CostScheduleItemType.Contributing && !r.IsSummation && validOverheadScheduleLineNumbers.Contains(r.LineNumber)).ToArray();

            var context = new CodeSetResourceUsageCalculatorContext(projectId, cancellationToken, codeSet,
                dcs.Items, directCostScheduleItemCalculationResults,
                ohcs.Items, overheadCostScheduleItemCalcResults,
                resourceSchedule.Resources,
                resScheduleCalcResults.ResourceResults,
                matrices,
                matrixCalcResults,
                spreadResults.DirectCostScheduleItemSpreadResultsById,
                projectMessages,
                project.CalculateResourceUnitsPerUnit,
                maxGroupResourceUsageAccumulationLevel,
                project.SpreadCalculatorSettings.CalculateResourceSellRateType);

            // Within this class it is reached only from the public single-code-set entry point;
            // the scheduled Calculate run goes through the current method.
            var result = _codeSetResourceUsageCalculator.CalculateOld(context);

            return result;

        }
        #endregion
    }
}
