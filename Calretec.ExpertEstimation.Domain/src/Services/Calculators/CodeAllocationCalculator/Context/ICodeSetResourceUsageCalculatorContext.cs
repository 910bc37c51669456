/*
 * Acts as the shared state for one code-set allocation run over a project. It holds lookups of
 * resources, matrices, cost estimates, cost schedule items and spread results, along with
 * escalation settings and the allocations context. It also provides places to collect code
 * allocation results, margins, estimated costs and project messages. Most context builders take
 * this context as their first argument when building per-item contexts; the matrix item and
 * allocations builders do not.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Context
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using Domain.Entities.CodeSetAllocationAggregate;
    using Domain.Entities.MatricesAggregate.MatrixEntity;
    using Domain.Enumerations;
    using Models.Accumulators;
    using Models.Allocation;
    using Models.CalculationModels;
    using Calretec.ExpertEstimation.Calculations.Results;
    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Interfaces.CodeSets;
    using Calretec.ExpertEstimation.ProjectMessageTypes;

    public interface ICodeSetResourceUsageCalculatorContext
    {
        Guid ProjectId { get; }
        /// <summary>
        /// The token is carried here so that any step holding this context can check for
        /// cancellation.
        /// </summary>
        CancellationToken CancellationToken { get; }
        ICodeSet CodeSet { get; }
        /// <summary>
        /// Resources and their results are each reachable by string name and by Guid. The by-name
        /// result map holds IResourceCalculationResult, while the by-Guid map holds
        /// IResourceCalculationResultSummary.
        /// </summary>
        IDictionary<string, IUpdatableResource> ResourcesByName { get; }
        IDictionary<Guid, IUpdatableResource> ResourcesById { get; }        
        IDictionary<string, IResourceCalculationResult> ResourceResultsByName { get; }
        IDictionary<Guid, IResourceCalculationResultSummary> ResourceResultsById { get; }
        Dictionary<string, IMatrix> Matrices { get; }
        IDictionary<string, IMatrixCalculationResult> MatrixResults { get; }
        /// <summary>
        /// Direct and overhead spread results are held in separate maps, so a schedule item Guid
        /// must be looked up in the map for its schedule type.
        /// </summary>
        Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> DirectCostSpreadResultsById { get; }
        Dictionary<Guid, ICostScheduleItemSpreadResultCalculationModel> OverheadCostSpreadResultsById { get; }
        /// <summary>
        /// ProjectMessages is an IList exposed alongside AddProjectMessage and AddProjectMessages,
        /// so messages can be appended through either.
        /// </summary>
        IList<ProjectMessage> ProjectMessages { get; }
        bool CalcResourceUnitsPerUnit { get; }
        int MaxGroupResourceUsageAccumulationLevel { get; }
        CalculateResourceSellRateMode ProjectSellRateMode { get; }
        ICodeAllocationsContext AllocationsContext { get; }
        ICode MisallocationCode { get; }
        Dictionary<Guid, IUpdatableCostEstimate> CostEstimatesById { get; }
        IDictionary<Guid, ICostEstimateCalculationResult> CostEstimateCalculationResultsById { get; }
        IEnumerable<IUpdatableResource> Resources { get; }
        Dictionary<Guid, ICodeAllocationResult> CodeAllocationResults { get; }
        ICodeSetResourceUsageMarginCalculatorContext MarginResults { get; }
        ICodeSetProjectEstimatedCostsContext EstimatedCosts { get; }
        /// <summary>
        /// Direct and overhead schedule items are likewise split into two Guid-keyed maps.
        /// </summary>
        IDictionary<Guid, ICostScheduleItemCalculationModel> DirectCostScheduleItemsById { get; }
        IDictionary<Guid, ICostScheduleItemCalculationModel> OverheadCostScheduleItemsById { get; }
        /// <summary>
        /// EscalationValueCodeId is nullable, so a run may carry no escalation code; EscalationType
        /// and EscalationIncludedInSell are the other escalation settings.
        /// </summary>
        Guid? EscalationValueCodeId { get; }
        CodeSetEscalationAllocationType EscalationType { get; }
        bool EscalationIncludedInSell { get; }
        ICodeSetCodeAllocationValue CalculationResult { get; }
        /// <summary>
        /// CurrentStep is the only settable member, so it is the one piece of run state that is
        /// reassigned on this context; the exposed collections are still mutable through their own
        /// members.
        /// </summary>
        CodeAllocationCalculatorStep CurrentStep { get; set; }
        CodeAllocationCalculationTarget CalculationTarget { get; }
        void AddProjectMessage(ProjectMessage projectMessage);
        void AddProjectMessages(List<ProjectMessage> projectMessages);
        ICostScheduleItemSpreadResultCalculationModel GetDirectCostSpreadResultForScheduleItemId(Guid id);
        ICostScheduleItemSpreadResultCalculationModel GetOverheadCostSpreadResultForScheduleItemId(Guid id);
        ICostEstimateCalculationResult GetCostEstimateCalculationResultById(Guid csiCostEstimateCalculationResultId);
        ICostEstimate GetCostEstimateById(Guid csiCostEstimateId);
        /// <summary>
        /// The step parameter is a nullable CodeAllocationCalculatorStep that defaults to null, so
        /// callers may omit it.
        /// </summary>
        IList<ProjectMessage> GetProjectMessagesForStep(CodeAllocationCalculatorStep? step = null);
    }
}
