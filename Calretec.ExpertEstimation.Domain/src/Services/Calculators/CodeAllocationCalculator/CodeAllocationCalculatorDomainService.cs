/*
 * Runs the scheduled code allocation calculation for a project. It reads the project's code sets
 * and narrows them to the requested ids when any are given. It runs the resource usage calculator
 * on each one and merges the new results into the project's stored allocation results. Results and
 * project messages are gathered in shared lists during the loop and written only after it, so a
 * cancellation returns before anything is persisted. Replacing project messages is registered as a
 * unit-of-work callback, and a fact carrying the recalculated code sets is raised last; a second
 * public entry point calculates one code set on demand without storing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.ContextBuilders;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Accumulators;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Dtos.CodeSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CodeSets;
using Serilog;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;
using static Calretec.ExpertEstimation.Domain.Enumerations.CodeAllocationCalculationTarget;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator
{
    /// <summary>
    /// Both calculation types run through the same Calculate method; the type that triggered the
    /// run is passed on in the raised fact as CurrentCalculationType.
    /// </summary>
    [Calculates(ScheduledCalculationType.CodeAllocation)]
    [Calculates(ScheduledCalculationType.PreEscalationCodeAllocation)]
    public class CodeAllocationCalculatorDomainService : DomainServiceThatWritesAggregates, ICodeAllocationCalculatorDomainService, IDoCalculations
    {
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;
        private readonly ICodeSetQueryDomainService _codeSetQueryDomainService;
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICodeSetResourceUsageCalculator _codeSetResourceUsageCalculator;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly ICodeSetResourceUsageCalculatorContextBuilder _codeSetResourceUsageCalculatorContextBuilder;

        public CodeAllocationCalculatorDomainService(IUnitOfWork unitOfWork,
            ICodeSetAllocationsRepository codeSetAllocationsRepository,
            ICodeSetQueryDomainService codeSetQueryDomainService,
            ICodeSetRepository codeSetRepository,
            ICodeSetResourceUsageCalculator codeSetResourceUsageCalculator,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            ICodeSetResourceUsageCalculatorContextBuilder codeSetResourceUsageCalculatorContextBuilder) :
            base(unitOfWork)
        {
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
            _codeSetQueryDomainService = codeSetQueryDomainService;
            _codeSetRepository = codeSetRepository;
            _codeSetResourceUsageCalculator = codeSetResourceUsageCalculator;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _codeSetResourceUsageCalculatorContextBuilder = codeSetResourceUsageCalculatorContextBuilder;
        }
        
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            Log.Verbose(messageTemplate: "Start Code Allocation Calculation");
            var projectId = scheduledCalculationContext.ProjectId;
            var codeSets = _codeSetRepository.GetForRead(projectId);
            var allocationResults = new List<CodeSetAllocationResult>();
            // An empty Ids list means every code set in the project; otherwise only listed ids are
            // used, and listed ids with no matching code set are ignored. The query is deferred,
            // so Count, the loop and PersistResults each enumerate it again.
            var codeSetsToCalculate = scheduledCalculationContext
                .Ids
                .Any()
                ? codeSets.Items.Where(cs => scheduledCalculationContext.Ids.Contains(cs.Id))
                : codeSets.Items;
            Log.Verbose(messageTemplate: "Code Allocation Calculation - {codeSetsToCalcCount} Code Sets to Calculate",
                codeSetsToCalculate.Count());
            var projectMessages = new List<ProjectMessage>();

            foreach (var codeSet in codeSetsToCalculate)
            {
                // Checked before each code set so a cancellation stops further work; the results
                // gathered so far are then thrown away by the return below.
                if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                {
                    break;
                }

                CalculateCodeSet(scheduledCalculationContext, codeSet, projectId, allocationResults, projectMessages);
            }

            // A cancelled run returns without persisting, updating messages or raising the fact,
            // so the stored allocations stay as they were.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Every code set in the selection counts as calculated here, including one whose
            // calculation produced no result; its earlier stored result is removed and nothing
            // replaces it.
            var codeSetIdsThatWereCalculated =
                this.PersistResults(projectId, codeSetsToCalculate, allocationResults);

            // The message update is handed to the unit of work rather than run now. The lambda
            // captures projectMessages, which UpdateProjectMessages then extends with the existing
            // messages it keeps.
            UnitOfWork.AddProjectMessageUpdateCallback(() => UpdateProjectMessages(scheduledCalculationContext, codeSetIdsThatWereCalculated, projectMessages));


            // Re-reads the recalculated code sets through the query service so the fact carries
            // them in query form.
            var modifiedCodeSetsResponse = _codeSetQueryDomainService.GetCodeSets(new GetCodeSetsRequestInternalDto()
            {
                CodeSetIds = codeSetIdsThatWereCalculated, ProjectId = projectId,
            });
            Log.Verbose(messageTemplate: "Code Allocation Calculation - Raise Code AllocationResultsCalculated Message");
            DomainFacts.Raise(new CodeAllocationResultsCalculated(projectId, modifiedCodeSetsResponse.CodeSets.ToArray(),scheduledCalculationContext.CurrentCalculationType));
        }

        /// <summary>
        /// Builds the full message set for the CodeSetAllocations source. Existing messages for
        /// code sets outside this run survive, while those for recalculated code sets are replaced
        /// by the new ones. The whole source is then replaced in one call.
        /// </summary>
        private void UpdateProjectMessages(ProjectScheduledCalculationContext scheduledCalculationContext, List<Guid> codeSetIdsThatWereCalculated, List<ProjectMessage> projectMessages)
        {
            var existingProjectMessages =
                _projectMessagesQueryDomainService.GetProjectMessagesForSource(
                    projectId: scheduledCalculationContext.ProjectId,
                    projectMessageSource: ProjectMessageSource.CodeSetAllocations);
            // Exception messages are removed whatever entity they belong to, so one left by an
            // earlier run for a code set not in this run is dropped as well.
            existingProjectMessages.Remove(pm => codeSetIdsThatWereCalculated.Contains(pm.EntityId) || pm is CodeAllocationCalculationExceptionProjectMessage);
            projectMessages.AddRange(existingProjectMessages);

            _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(
                scheduledCalculationContext.ProjectId,
                ProjectMessageSource.CodeSetAllocations, projectMessages.ToArray());
        }

        /// <summary>
        /// Calculates one code set with accumulation level 0 and the Internal target and appends
        /// its result and messages to the caller's shared lists. A null result or a cancellation
        /// adds nothing, not even the context's messages.
        /// </summary>
        private void CalculateCodeSet(
            ProjectScheduledCalculationContext scheduledCalculationContext,
            ICodeSet codeSet, Guid projectId, List<CodeSetAllocationResult> allocationResults,
            List<ProjectMessage> projectMessages)
        {
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            Log.Verbose("Code Allocation Calculation - Start calculation for {codeSetId}", codeSet.Id);
            var context = _codeSetResourceUsageCalculatorContextBuilder.Build(projectId, scheduledCalculationContext.CancellationToken, codeSet, 0, Internal);
            _codeSetResourceUsageCalculator.Calculate(context);
            var calculationResult = context.CodeAllocationResults;
            if (calculationResult is null || scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Only the values of the result dictionary are stored; its keys are not kept.
            allocationResults.Add(new CodeSetAllocationResult(codeSet.Id, calculationResult.Values.ToList()));
            projectMessages.AddRange(context.ProjectMessages);
        }

        /// <summary>
        /// Rewrites the project's allocation aggregate: it keeps stored results whose code set was
        /// not in this run and appends the new ones. It returns the ids of the code sets in the run
        /// for the message update and the fact.
        /// </summary>
        private List<Guid> PersistResults(Guid projectId,
            IEnumerable<ICodeSet> codeSetsToCalculate,
            List<CodeSetAllocationResult> allocationResults)
        {
            Log.Verbose(messageTemplate: "Code Allocation Calculation - Code Set Allocations Repo GetForWrite");
            // Loaded for write with the unit of work; the aggregate's Items collection is then
            // changed in place below rather than saved by a call here.
            var existingAllocations = _codeSetAllocationsRepository.GetForWrite(projectId, UnitOfWork);
            var codeSetIdsThatWereCalculated = codeSetsToCalculate
                .Select(cs => cs.Id)
                .ToList();

            Log.Verbose(messageTemplate: "Code Allocation Calculation - Get Existing Results");
            var existingResults = existingAllocations
                .Items.Where(csr => !codeSetIdsThatWereCalculated.Contains(csr.CodeSetId))
                .ToList();
            Log.Verbose(messageTemplate: "Code Allocation Calculation - Union existing and new results");
            // Union also drops duplicates according to CodeSetAllocationResult's equality, and
            // existing entries come before new ones.
            var finalCodeSetAllocationResults = existingResults.Union(allocationResults);

            // Union is only evaluated when AddRange runs, after the clear. This works because
            // ToList already copied existingResults; a deferred Where would read the emptied
            // collection.
            existingAllocations.Items.Clear();
            existingAllocations.Items.AddRange(finalCodeSetAllocationResults);
            return codeSetIdsThatWereCalculated;
        }

        /// <summary>
        /// Calculates one code set on demand with the caller's accumulation level and target and
        /// returns the context's CalculationResult. Nothing is persisted and no messages or facts
        /// are produced here.
        /// </summary>
        public ICodeSetCodeAllocationValue CalculateCodeSetResourceUsage(Guid projectId,
            CancellationToken cancellationToken, Guid codeSetId, int maxGroupResourceUsageAccumulationLevel,
            Enumerations.CodeAllocationCalculationTarget calculationTarget)
        {
            // Single throws when the id matches no code set in the project, or more than one.
            var codeSet = _codeSetRepository.GetForRead(projectId).Items.Single(c => c.Id == codeSetId);
            var context = _codeSetResourceUsageCalculatorContextBuilder.Build(projectId, cancellationToken, codeSet, maxGroupResourceUsageAccumulationLevel, calculationTarget);
            _codeSetResourceUsageCalculator.Calculate(context);
            return context.CalculationResult;
        }
    }
}
